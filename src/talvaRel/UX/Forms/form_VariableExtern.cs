/*
 * Shows a fixed-size dialog for one dtoVariable; after it closes with OK the caller reads
 * InputName, DataType and InputValue. The constructor fills both lists and shows the variable's
 * default value when it has one, otherwise its value. OK validates first, and only when validation
 * passes does it store the category into the variable and set DialogResult. Choose opens
 * form_Choose on the lists for the variable's element and copies the chosen name into the value
 * box.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Nevron.UI.WinForm.Controls;

using talvaRel.BLL;

namespace talvaRel.UX.Forms
{
    /// <summary>
    /// Edits one EA input: name, data type, value and category. The caller reads the name, type
    /// and value back after OK; the category is written to the input's ParmCategory here. The
    /// "" category is the one shown as "User".
    /// </summary>
    public class form_VariableExtern : NForm
    {
        /// <summary>
        /// The first entry is the type shown when the variable has none.
        /// </summary>
        private static readonly string[] m_dataTypes = { "double", "integer", "boolean", "string", "color", "datetime" };

        private dtoVariable m_variable;
        private TableLayoutPanel m_tlp;
        private Label m_lblName;
        private Label m_lblDataType;
        private Label m_lblValue;
        private Label m_lblCategory;
        private TextBox m_tbName;
        private ComboBox m_cbDataType;
        private TextBox m_tbValue;
        private ComboBox m_cbCategory;
        private NButton m_btnChoose;
        private NButton m_btnOk;
        private NButton m_btnCancel;
        private ErrorProvider m_error = new ErrorProvider();

        public form_VariableExtern(dtoVariable variable, List<string> categories)
        {
            InitializeComponent();

            Text = _T("Input Parameter");
            m_lblName.Text = _T("Name") + ":";
            m_lblDataType.Text = _T("Data Type") + ":";
            m_lblValue.Text = _T("Value") + ":";
            m_lblCategory.Text = _T("Category") + ":";
            m_btnChoose.Text = _T("Choose") + " ...";
            m_btnOk.Text = _T("OK");
            m_btnCancel.Text = _T("Cancel");

            m_variable = variable;
            m_cbDataType.Items.AddRange(m_dataTypes);
            foreach (string category in categories)
                m_cbCategory.Items.Add(CategoryText(category));

            m_tbName.Text = variable.Name;
            string dataType = string.IsNullOrEmpty(variable.DataType) ? m_dataTypes[0] : variable.DataType;
            int index = m_cbDataType.FindStringExact(dataType);
            // FindStringExact ignores case, so "Double" selects "double". A type not in the list,
            // such as "long", is appended and selected, because a DropDownList cannot show text
            // that is not one of its items.
            m_cbDataType.SelectedIndex = index >= 0 ? index : m_cbDataType.Items.Add(dataType);
            // An input that has a default shows it, as the input list does.
            m_tbValue.Text = string.IsNullOrEmpty(variable.DefaultValue) ? variable.Value : variable.DefaultValue;
            // A null category falls back to the first listed category, or to empty text when none
            // were given; "" is shown as "User".
            m_cbCategory.Text = variable.ParmCategory != null ? CategoryText(variable.ParmCategory)
                              : m_cbCategory.Items.Count > 0 ? m_cbCategory.Items[0].ToString() : "";

            m_btnOk.Click += ButtonOk_Click;
            m_btnChoose.Click += ButtonChoose_Click;
            // A type picked by the user brings that type's default value, as dtoVariable has it.
            m_cbDataType.SelectionChangeCommitted += (s, e) => m_tbValue.Text = new dtoVariable() { DataType = DataType }.DefaultValue;
        }

        private string CategoryText(string category)
        {
            return category == "" ? _T("User") : category;
        }

        public bool ShowChoose
        {
            set { m_btnChoose.Visible = value; }
        }

        /// <summary>
        /// The name box and type list are exposed so the caller can change them. A disabled name
        /// box also makes OK skip name validation.
        /// </summary>
        public TextBox NameTB
        {
            get { return m_tbName; }
        }

        public ComboBox DataTypeCB
        {
            get { return m_cbDataType; }
        }

        public string InputName
        {
            get { return m_tbName.Text.Trim(); }
        }

        public string DataType
        {
            get { return m_cbDataType.Text; }
        }

        public string InputValue
        {
            get { return m_tbValue.Text.Trim(); }
        }

        /// <summary>
        /// Closes with OK only when the name (if it can be edited) and the value are acceptable.
        /// </summary>
        private void ButtonOk_Click(object sender, EventArgs e)
        {
            string nameError = m_tbName.Enabled ? Validator.Validate(m_tbName, InputName) : "";
            // The value is trimmed first, so a value of only spaces counts as empty.
            string valueError = InputValue == "" ? _T("Can not be empty or blank") : "";
            m_error.SetError(m_tbName, nameError);
            m_error.SetError(m_tbValue, valueError);
            if (nameError != "" || valueError != "")
                return;

            string category = m_cbCategory.Text.Trim();
            // The "User" text maps back to the "" category. Cancel never reaches this line, so it
            // leaves ParmCategory unchanged.
            m_variable.ParmCategory = category == _T("User") ? "" : category;
            DialogResult = DialogResult.OK;
        }

        private void ButtonChoose_Click(object sender, EventArgs e)
        {
            try
            {
                // Any exception from loading the lists or from the dialog is logged, and the value
                // box stays as it was.
                var form = new form_Choose(new ListBuilder().GetChooseLists(m_variable.ElementGuid, ""), InputName, InputValue);
                if (form.ShowDialog() == DialogResult.OK)
                    m_tbValue.Text = form.SelectedName;
            }
            catch (Exception ex)
            {
                Globals.Message.Log(ex);
            }
        }

        private static string _T(string text)
        {
            return Globals.Text._T(text);
        }

        /// <summary>
        /// Lays out four caption and entry rows, each 30 pixels high, with Choose beside the value,
        /// then a stretching filler row and a button row spanning all three columns. Esc closes
        /// through Cancel's DialogResult, while Enter only runs the OK handler.
        /// </summary>
        private void InitializeComponent()
        {
            m_tlp = new TableLayoutPanel();
            m_lblName = new Label();
            m_lblDataType = new Label();
            m_lblValue = new Label();
            m_lblCategory = new Label();
            m_tbName = new TextBox();
            m_cbDataType = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDownList };
            m_tbValue = new TextBox();
            m_cbCategory = new ComboBox();
            m_btnChoose = new NButton() { AutoSize = true };
            m_btnOk = new NButton();
            m_btnCancel = new NButton() { DialogResult = DialogResult.Cancel };
            SuspendLayout();
            // m_tlp: caption | entry | extra, then the OK and Cancel buttons
            m_tlp.Dock = DockStyle.Fill;
            m_tlp.Padding = new Padding(10);
            m_tlp.ColumnCount = 3;
            m_tlp.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            m_tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            m_tlp.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            m_tlp.RowCount = 6;
            Control[] captions = { m_lblName, m_lblDataType, m_lblValue, m_lblCategory };
            Control[] entries = { m_tbName, m_cbDataType, m_tbValue, m_cbCategory };
            for (int r = 0; r < captions.Length; r++)
            {
                m_tlp.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
                captions[r].AutoSize = true;
                captions[r].Anchor = AnchorStyles.Left;
                entries[r].Anchor = AnchorStyles.Left | AnchorStyles.Right;
                m_tlp.Controls.Add(captions[r], 0, r);
                m_tlp.Controls.Add(entries[r], 1, r);
            }
            m_tlp.Controls.Add(m_btnChoose, 2, 2);
            m_tlp.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            m_tlp.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            FlowLayoutPanel buttons = new FlowLayoutPanel() { FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Fill, AutoSize = true };
            buttons.Controls.Add(m_btnCancel);
            buttons.Controls.Add(m_btnOk);
            m_tlp.Controls.Add(buttons, 0, 5);
            m_tlp.SetColumnSpan(buttons, 3);
            // form_VariableExtern
            AcceptButton = m_btnOk;
            CancelButton = m_btnCancel;
            ClientSize = new System.Drawing.Size(420, 210);
            Controls.Add(m_tlp);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "form_VariableExtern";
            ResumeLayout(false);
        }
    }
}
