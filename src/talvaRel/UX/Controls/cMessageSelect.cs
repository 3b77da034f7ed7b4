using System.Windows.Forms;

using Nevron.UI.WinForm.Controls;

namespace talvaRel.UX.Controls
{
    /// <summary>
    /// The output side of a message row: where a message goes (Experts tab, alert, sound, e-mail,
    /// screenshot, chart comment, notification). The row loads and saves the values; this panel
    /// keeps each channel's extra entry enabled only while its box is ticked. A chart comment is
    /// either added to (RadioAdd) or replaces (RadioClear) the comment, and neither is set while
    /// Chart is off, because the code generator writes a chart comment for a set radio button.
    /// </summary>
    public class cMessageSelect : UserControl
    {
        private TableLayoutPanel m_tlp;
        private NCheckBox m_cbJournal;
        private NCheckBox m_cbAlert;
        private NCheckBox m_cbSound;
        private NCheckBox m_cbEmail;
        private NCheckBox m_cbScreenShot;
        private NCheckBox m_cbChart;
        private NCheckBox m_cbNotify;
        private NRadioButton m_rbAdd;
        private NRadioButton m_rbClear;
        private ComboBox m_cbSoundFile;
        private ComboBox m_cbCountEmail;
        private ComboBox m_cbCountNotify;

        public cMessageSelect()
        {
            InitializeComponent();

            m_cbJournal.Text = _T("Journal");
            m_cbAlert.Text = _T("Alert");
            m_cbSound.Text = _T("Sound");
            m_cbEmail.Text = _T("E-mail");
            m_cbScreenShot.Text = _T("Screenshot");
            m_cbChart.Text = _T("Chart comment");
            m_cbNotify.Text = _T("Notification");
            m_rbAdd.Text = _T("Add");
            m_rbClear.Text = _T("Clear");

            // The counts limit how often a message is sent; they are entered as text.
            foreach (ComboBox count in new[] { m_cbCountEmail, m_cbCountNotify })
            {
                count.Items.AddRange(new object[] { "1", "5", "10", "100" });
                count.Text = "10";
            }

            m_cbSound.CheckedChanged += (s, e) => InitUI();
            m_cbEmail.CheckedChanged += (s, e) => InitUI();
            m_cbNotify.CheckedChanged += (s, e) => InitUI();
            m_cbChart.CheckedChanged += (s, e) => InitUI();
            InitUI();
        }

        public NCheckBox CheckBoxJournal { get { return m_cbJournal; } }
        public NCheckBox CheckBoxAlert { get { return m_cbAlert; } }
        public NCheckBox CheckBoxSound { get { return m_cbSound; } }
        public NCheckBox CheckBoxEmail { get { return m_cbEmail; } }
        public NCheckBox CheckBoxScreenShot { get { return m_cbScreenShot; } }
        public NCheckBox CheckBoxChart { get { return m_cbChart; } }
        public NCheckBox CheckBoxNotify { get { return m_cbNotify; } }
        public NRadioButton RadioAdd { get { return m_rbAdd; } }
        public NRadioButton RadioClear { get { return m_rbClear; } }
        public ComboBox SoundFiles { get { return m_cbSoundFile; } }
        public ComboBox SendCountEmail { get { return m_cbCountEmail; } }
        public ComboBox SendCountNotification { get { return m_cbCountNotify; } }

        /// <summary>
        /// Brings the extra entries in line with their boxes; called once the values are loaded.
        /// </summary>
        public void InitUI()
        {
            m_cbSoundFile.Enabled = m_cbSound.Checked;
            m_cbCountEmail.Enabled = m_cbEmail.Checked;
            m_cbCountNotify.Enabled = m_cbNotify.Checked;
            m_rbAdd.Enabled = m_rbClear.Enabled = m_cbChart.Checked;
            // Chart on starts with "add"; a loaded radio value replaces it.
            if (!m_cbChart.Checked)
                m_rbAdd.Checked = m_rbClear.Checked = false;
            else if (!m_rbAdd.Checked && !m_rbClear.Checked)
                m_rbAdd.Checked = true;
        }

        private string _T(string text)
        {
            return Globals.Text._T(text);
        }

        private void InitializeComponent()
        {
            m_tlp = new TableLayoutPanel();
            m_cbJournal = new NCheckBox();
            m_cbAlert = new NCheckBox();
            m_cbSound = new NCheckBox();
            m_cbEmail = new NCheckBox();
            m_cbScreenShot = new NCheckBox();
            m_cbChart = new NCheckBox();
            m_cbNotify = new NCheckBox();
            m_rbAdd = new NRadioButton();
            m_rbClear = new NRadioButton();
            m_cbSoundFile = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDownList };
            m_cbCountEmail = new ComboBox() { Width = 50 };
            m_cbCountNotify = new ComboBox() { Width = 50 };
            SuspendLayout();
            // m_tlp: one channel a row, its extra entry beside it
            m_tlp.Dock = DockStyle.Fill;
            m_tlp.AutoScroll = true;
            m_tlp.ColumnCount = 2;
            m_tlp.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            m_tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            Control[,] rows =
            {
                { m_cbJournal, null },
                { m_cbAlert, null },
                { m_cbSound, m_cbSoundFile },
                { m_cbEmail, m_cbCountEmail },
                { m_cbScreenShot, null },
                { m_cbChart, m_rbAdd },
                { null, m_rbClear },
                { m_cbNotify, m_cbCountNotify },
            };
            // one more row takes the spare height
            m_tlp.RowCount = rows.GetLength(0) + 1;
            for (int r = 0; r < rows.GetLength(0); r++)
            {
                m_tlp.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                for (int c = 0; c < 2; c++)
                {
                    Control control = rows[r, c];
                    if (control == null)
                        continue;
                    control.Anchor = AnchorStyles.Left;
                    control.Margin = new Padding(3, 1, 3, 1);
                    if (control is ButtonBase)
                        control.AutoSize = true;
                    m_tlp.Controls.Add(control, c, r);
                }
            }
            m_tlp.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            m_cbSoundFile.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            // cMessageSelect
            Controls.Add(m_tlp);
            Name = "cMessageSelect";
            Size = new System.Drawing.Size(214, 209);
            ResumeLayout(false);
        }
    }
}
