/*
 * A value-and-offset editor. A grouper holds the value combo with a Choose button, an Enable box
 * that switches the whole entry, and an offset area with action, amount and point combos under an
 * Offset box. Create must run before SaveOffset or Choose do anything: it binds the variable, the
 * dialog and the offset, creates the offset if none was given, and loads it into the combos.
 * SaveOffset maps the selected indexes back to the strings in m_actions and m_points and attaches
 * the offset to the variable if it had none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Nevron.UI.WinForm.Controls;

using talvaRel.BLL;
using talvaRel.UX.Forms;

namespace talvaRel.UX.Controls
{
    /// <summary>
    /// Edits a variable's value and its optional offset. The offset is written in the form
    /// Mql4Variable reads: Action "+", "-" or "*", OffsetValue, and Point "*", "/" or "" (none).
    /// The entries are combo boxes, so the configure dialogs check them only for being empty.
    /// </summary>
    public class cValueEntry : UserControl
    {
        /// <summary>
        /// Index-aligned with m_cbAction's items, so a selected index maps straight to the stored
        /// operator.
        /// </summary>
        private static readonly string[] m_actions = { "+", "-", "*" };
        /// <summary>
        /// Index-aligned with m_cbPoint's captions No Point, * Point and / Point; index 0 stores
        /// the empty string.
        /// </summary>
        private static readonly string[] m_points = { "", "*", "/" };

        private dtoVariable m_variable;
        private form_ConfigureVariable m_parent;
        private dtoOffset m_offset;
        /// <summary>
        /// Starts true to match m_chkEnable, which InitializeComponent creates already checked.
        /// </summary>
        private bool m_enableEntry = true;

        private NGrouper m_grouper;
        private TableLayoutPanel m_tlpValue;
        private TableLayoutPanel m_tlpOffset;
        private NCheckBox m_chkEnable;
        private Label m_lblValue;
        private ComboBox m_cbValue;
        private NButton m_btnChoose;
        private NCheckBox m_chkOffset;
        private Label m_lblOffset;
        private ComboBox m_cbAction;
        private ComboBox m_cbOffsetValue;
        private ComboBox m_cbPoint;

        public cValueEntry()
        {
            InitializeComponent();

            m_chkEnable.Text = _T("Enable");
            m_lblValue.Text = _T("Value") + ":";
            m_btnChoose.Text = _T("Choose") + " ...";
            m_chkOffset.Text = _T("Offset");
            m_lblOffset.Text = _T("Offset") + ":";
            m_cbAction.Items.AddRange(m_actions);
            m_cbPoint.Items.AddRange(new object[] { _T("No Point"), "* Point", "/ Point" });
            // Index 0 selects "+" and No Point until Create loads a stored offset.
            m_cbAction.SelectedIndex = 0;
            m_cbPoint.SelectedIndex = 0;

            // The Enable box drives EnableEntry, which reaches the offset area through
            // m_tlpOffset.
            m_chkEnable.CheckedChanged += (s, e) => EnableEntry = m_chkEnable.Checked;
            m_chkOffset.CheckedChanged += (s, e) => EnableOffsetControls();
            m_btnChoose.Click += ButtonChooseValue_Click;
            // Runs once here so the offset combos start disabled, since the Offset box starts
            // unchecked.
            EnableOffsetControls();
        }

        /// <summary>
        /// Binds the entry to the variable; the offset controls show offset, which is created (and
        /// handed back) when it is null. The value itself is set by the caller through Value.
        /// </summary>
        public void Create(dtoVariable variable, form_ConfigureVariable parent, ref dtoOffset offset)
        {
            m_variable = variable;
            m_parent = parent;
            // Because offset is passed by ref, the caller's variable receives the new dtoOffset,
            // which carries the variable's ElementGuid.
            if (offset == null)
                offset = new dtoOffset() { ElementGuid = variable.ElementGuid };
            m_offset = offset;

            // Example: a stored Action of "-" finds index 1; a null or unmatched value falls back
            // to index 0, "+".
            m_cbAction.SelectedIndex = Find(m_actions, m_offset.Action, 0);
            // The empty item is skipped, so "/" gives index 2, and anything without "*" or "/"
            // gives 0, No Point.
            m_cbPoint.SelectedIndex = Find(m_points, m_offset.Point, 0);
            m_cbOffsetValue.Text = m_offset.OffsetValue ?? "";
            m_chkOffset.Checked = m_offset.bOffsetEnabled;
            // Setting Checked to the value it already has fires no handler, so the combos are
            // enabled or disabled explicitly here.
            EnableOffsetControls();
        }

        // Index of the first non-empty operator contained in the stored text, else the default.
        private static int Find(string[] items, string stored, int fallback)
        {
            for (int i = 0; i < items.Length; i++)
                if (items[i] != "" && stored != null && stored.Contains(items[i]))
                    return i;
            return fallback;
        }

        public string Title
        {
            get { return m_grouper.HeaderItem.Text; }
            set { m_grouper.HeaderItem.Text = value; }
        }

        public NCheckBox CheckBoxEnable
        {
            get { return m_chkEnable; }
        }

        public ComboBox Value
        {
            get { return m_cbValue; }
        }

        /// <summary>
        /// Enables the value, the Choose button and the whole offset area together.
        /// </summary>
        public bool EnableEntry
        {
            get { return m_enableEntry; }
            set
            {
                m_enableEntry = value;
                m_cbValue.Enabled = value;
                m_btnChoose.Enabled = value;
                // Disabling m_tlpOffset disables everything inside it, the Offset box included.
                m_tlpOffset.Enabled = value;
            }
        }

        public NCheckBox OffsetEnable
        {
            get { return m_chkOffset; }
        }

        /// <summary>
        /// Suggestions for the value, offered while typing and in the drop-down list.
        /// </summary>
        public AutoCompleteStringCollection UpdateAutoCompleteList
        {
            set
            {
                // The typed text is kept and put back, because clearing Items may clear or change
                // the combo's text.
                string text = m_cbValue.Text;
                m_cbValue.Items.Clear();
                // A null collection leaves the list empty and also removes the custom
                // auto-complete source.
                if (value != null)
                    m_cbValue.Items.AddRange(value.Cast<string>().ToArray());
                m_cbValue.AutoCompleteCustomSource = value;
                m_cbValue.AutoCompleteSource = AutoCompleteSource.CustomSource;
                m_cbValue.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                m_cbValue.Text = text;
            }
        }

        public NButton ButtonChooseValue
        {
            get { return m_btnChoose; }
        }

        /// <summary>
        /// The action, amount and point entries follow the Offset check box.
        /// </summary>
        public void EnableOffsetControls()
        {
            bool on = m_chkOffset.Checked;
            m_cbAction.Enabled = on;
            m_cbOffsetValue.Enabled = on;
            m_cbPoint.Enabled = on;
        }

        public void SaveOffset()
        {
            if (m_offset == null)
                return;
            m_offset.bOffsetEnabled = m_chkOffset.Checked;
            // Math.Max turns an unselected index of -1 into 0, so Action falls back to "+" and
            // Point to the empty string.
            m_offset.Action = m_actions[Math.Max(0, m_cbAction.SelectedIndex)];
            // Only surrounding spaces are removed; the amount is not checked for being a number
            // here.
            m_offset.OffsetValue = m_cbOffsetValue.Text.Trim();
            m_offset.Point = m_points[Math.Max(0, m_cbPoint.SelectedIndex)];
            // A variable that already has an Offset keeps it; only m_offset has been updated.
            if (m_variable.Offset == null)
                m_variable.Offset = m_offset;
        }

        /// <summary>
        /// Offers the lists for this variable (an unsaved one has none, so the system's lists are
        /// offered instead) and puts the chosen name in the value.
        /// </summary>
        private void ButtonChooseValue_Click(object sender, EventArgs e)
        {
            // Without a parent bound by Create there is no list builder to ask, so the click does
            // nothing.
            if (m_parent == null)
                return;
            try
            {
                List<List<dtoChooseItem>> lists = m_parent.ListBuilder.GetChooseLists(m_variable.ElementGuid, "");
                if (lists.Count == 0 && Globals.Active.SelectedSystem != null)
                    lists = m_parent.ListBuilder.GetAllChooseLists(Globals.Active.SelectedSystem.SystemGuid);
                // The form receives the dialog's variable name and the current value text; only OK
                // changes the value.
                var form = new form_Choose(lists, m_parent.VarName, m_cbValue.Text);
                if (form.ShowDialog() == DialogResult.OK)
                    m_cbValue.Text = form.SelectedName;
            }
            catch (Exception ex)
            {
                // Any failure while building the lists or showing the form is logged, and the
                // value is left unchanged.
                Globals.Message.Log(ex);
            }
        }

        private string _T(string text)
        {
            return Globals.Text._T(text);
        }

        private void InitializeComponent()
        {
            m_grouper = new NGrouper();
            m_tlpValue = new TableLayoutPanel();
            m_tlpOffset = new TableLayoutPanel();
            m_chkEnable = new NCheckBox() { AutoSize = true, Checked = true };
            m_lblValue = new Label() { AutoSize = true, Anchor = AnchorStyles.Left };
            m_cbValue = new ComboBox() { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDown };
            m_btnChoose = new NButton() { AutoSize = true, Anchor = AnchorStyles.Left };
            m_chkOffset = new NCheckBox() { AutoSize = true };
            m_lblOffset = new Label() { AutoSize = true, Anchor = AnchorStyles.Left };
            m_cbAction = new ComboBox() { Width = 50, DropDownStyle = ComboBoxStyle.DropDownList };
            m_cbOffsetValue = new ComboBox() { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDown };
            m_cbPoint = new ComboBox() { Width = 90, DropDownStyle = ComboBoxStyle.DropDownList };
            SuspendLayout();

            // m_tlpValue: enable box, then label | value | Choose, then the offset area
            m_tlpValue.Dock = DockStyle.Fill;
            m_tlpValue.ColumnCount = 3;
            m_tlpValue.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            m_tlpValue.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            m_tlpValue.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            m_tlpValue.RowCount = 4;
            m_tlpValue.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            m_tlpValue.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            m_tlpValue.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            m_tlpValue.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            m_tlpValue.Controls.Add(m_chkEnable, 1, 0);
            m_tlpValue.Controls.Add(m_lblValue, 0, 1);
            m_tlpValue.Controls.Add(m_cbValue, 1, 1);
            m_tlpValue.Controls.Add(m_btnChoose, 2, 1);
            m_tlpValue.Controls.Add(m_tlpOffset, 0, 2);
            m_tlpValue.SetColumnSpan(m_tlpOffset, 3);

            // m_tlpOffset: Offset box, then label | action | amount | point
            m_tlpOffset.Dock = DockStyle.Fill;
            m_tlpOffset.AutoSize = true;
            m_tlpOffset.Margin = new Padding(0, 12, 0, 0);
            m_tlpOffset.ColumnCount = 4;
            m_tlpOffset.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            m_tlpOffset.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            m_tlpOffset.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            m_tlpOffset.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            m_tlpOffset.RowCount = 2;
            m_tlpOffset.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            m_tlpOffset.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            m_tlpOffset.Controls.Add(m_chkOffset, 1, 0);
            m_tlpOffset.SetColumnSpan(m_chkOffset, 3);
            m_tlpOffset.Controls.Add(m_lblOffset, 0, 1);
            m_tlpOffset.Controls.Add(m_cbAction, 1, 1);
            m_tlpOffset.Controls.Add(m_cbOffsetValue, 2, 1);
            m_tlpOffset.Controls.Add(m_cbPoint, 3, 1);

            // m_grouper
            m_grouper.Dock = DockStyle.Fill;
            m_grouper.StrokeInfo.Rounding = 5;
            m_grouper.Controls.Add(m_tlpValue);

            Controls.Add(m_grouper);
            Name = "cValueEntry";
            Size = new System.Drawing.Size(510, 194);
            ResumeLayout(false);
        }
    }
}
