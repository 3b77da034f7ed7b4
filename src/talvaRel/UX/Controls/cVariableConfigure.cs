/*
 * A Configure tab that edits a variable's data type and scope with two drop-down lists and shows
 * its current value in a label. UpdateControl loads all three from the variable. Save checks that
 * both lists have a selection, writes DataType only if it differs ignoring case, and stores the
 * scope in lower case. Select matches list items exactly, ignoring case, and appends any stored
 * value the list lacks, so loading never drops an unknown type or scope.
 */
using System.Windows.Forms;

using Nevron.UI.WinForm.Controls;

using talvaRel.BLL;
using talvaRel.BLL.Enum;

namespace talvaRel.UX.Controls
{
    /// <summary>
    /// The Configure tab of a variable: its data type and scope. Data types are shown as stored
    /// ("double", "integer", ...); scopes show the VariableScope names ("Extern") and are stored
    /// in lower case ("extern"). Parameter is offered only when enableParameter is set.
    /// </summary>
    public class cVariableConfigure : UserControl, IControlConfiguration
    {
        /// <summary>
        /// This order is the drop-down order; stored types are matched against it without regard to
        /// case.
        /// </summary>
        private static readonly string[] m_dataTypes = { "double", "integer", "boolean", "string", "color", "datetime", "literal", "void" };

        private dtoVariable m_variable;
        private NGrouper m_grouper;
        private TableLayoutPanel m_tlp;
        private Label m_lblDataType;
        private Label m_lblScope;
        private Label m_lblValueCaption;
        private Label m_lblValue;
        private ComboBox m_cbDataType;
        private ComboBox m_cbScope;

        public cVariableConfigure(dtoVariable variable, bool enableParameter)
        {
            InitializeComponent();

            m_grouper.HeaderItem.Text = _T("Configure Variable");
            m_lblDataType.Text = _T("Data Type") + ":";
            m_lblScope.Text = _T("Scope") + ":";
            m_lblValueCaption.Text = _T("Value") + ":";

            m_cbDataType.Items.AddRange(m_dataTypes);
            m_cbScope.Items.Add(VariableScope.System.ToString());
            m_cbScope.Items.Add(VariableScope.Global.ToString());
            m_cbScope.Items.Add(VariableScope.Extern.ToString());
            // Without enableParameter, a variable stored as "parameter" still shows it, because
            // Select adds the missing item.
            if (enableParameter)
                m_cbScope.Items.Add(VariableScope.Parameter.ToString());

            m_variable = variable;
            // Runs after the lists are filled, so Select can find existing items before adding new
            // ones.
            UpdateControl();
        }

        public string DataType
        {
            get { return m_cbDataType.Text; }
            set { Select(m_cbDataType, value); }
        }

        public string Scope
        {
            get { return m_cbScope.Text; }
            set { Select(m_cbScope, value); }
        }

        /// <summary>
        /// The assigned value, shown for reference.
        /// </summary>
        public string LabelValue
        {
            set { m_lblValue.Text = value; }
        }

        // Selects the item matching text in any case; a stored value the list lacks is added so
        // that it is kept.
        private static void Select(ComboBox box, string text)
        {
            // Null or empty text keeps the current selection, which is none at load time.
            if (string.IsNullOrEmpty(text))
                return;
            int index = box.FindStringExact(text);
            // Items.Add returns the new item's index, which is then selected.
            if (index < 0)
                index = box.Items.Add(text);
            // Example: a stored "EXTERN" matches the item "Extern" and selects it.
            box.SelectedIndex = index;
        }

        #region IControlConfiguration Members

        /// <summary>
        /// Before the Assignment tab (10).
        /// </summary>
        public int DisplayOrder
        {
            get { return 5; }
        }

        public bool ReadOnly
        {
            set
            {
                m_cbDataType.Enabled = !value;
                m_cbScope.Enabled = !value;
            }
        }

        /// <summary>
        /// Writes DataType only when it changed, because setting it resets the variable's Value and
        /// DefaultValue to that type's default.
        /// </summary>
        public bool Save()
        {
            if (!IsValid)
                return false;
            if (!string.Equals(m_variable.DataType, DataType, System.StringComparison.OrdinalIgnoreCase))
                m_variable.DataType = DataType;
            // Example: a selected "Global" is stored as "global".
            m_variable.VarType = Scope.ToLower();
            return true;
        }

        public void UpdateControl()
        {
            DataType = m_variable.DataType;
            Scope = m_variable.VarType;
            // The value is only shown; Save never writes it back.
            m_lblValue.Text = m_variable.Value;
        }

        public bool IsValid
        {
            // A DropDownList's Text is empty while nothing is selected, so IsValid stays false
            // until both lists have a selection.
            get { return DataType != "" && Scope != ""; }
        }

        public string Title
        {
            get { return m_grouper.HeaderItem.Text; }
            set { m_grouper.HeaderItem.Text = value; }
        }

        #endregion

        private string _T(string text)
        {
            return Globals.Text._T(text);
        }

        private void InitializeComponent()
        {
            m_grouper = new NGrouper();
            m_tlp = new TableLayoutPanel();
            m_lblDataType = new Label() { AutoSize = true, Anchor = AnchorStyles.Left };
            m_lblScope = new Label() { AutoSize = true, Anchor = AnchorStyles.Left };
            m_lblValueCaption = new Label() { AutoSize = true, Anchor = AnchorStyles.Left };
            m_lblValue = new Label() { AutoSize = true, Anchor = AnchorStyles.Left };
            m_cbDataType = new ComboBox() { Width = 200, DropDownStyle = ComboBoxStyle.DropDownList };
            m_cbScope = new ComboBox() { Width = 200, DropDownStyle = ComboBoxStyle.DropDownList };
            SuspendLayout();
            // m_tlp: caption | entry, one row each
            m_tlp.Dock = DockStyle.Fill;
            m_tlp.Padding = new Padding(10);
            m_tlp.ColumnCount = 2;
            m_tlp.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            m_tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            m_tlp.RowCount = 4;
            for (int i = 0; i < 3; i++)
                m_tlp.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            m_tlp.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            m_tlp.Controls.Add(m_lblDataType, 0, 0);
            m_tlp.Controls.Add(m_cbDataType, 1, 0);
            m_tlp.Controls.Add(m_lblScope, 0, 1);
            m_tlp.Controls.Add(m_cbScope, 1, 1);
            m_tlp.Controls.Add(m_lblValueCaption, 0, 2);
            m_tlp.Controls.Add(m_lblValue, 1, 2);
            // m_grouper
            m_grouper.Dock = DockStyle.Fill;
            m_grouper.StrokeInfo.Rounding = 5;
            m_grouper.Controls.Add(m_tlp);
            // cVariableConfigure
            Controls.Add(m_grouper);
            Name = "cVariableConfigure";
            Size = new System.Drawing.Size(562, 253);
            ResumeLayout(false);
        }
    }
}
