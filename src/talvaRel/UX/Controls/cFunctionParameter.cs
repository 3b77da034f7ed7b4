/*
 * A WinForms control that edits one function parameter. It shows the parameter name in a label, an
 * editable combo box with suggested values, a Choose button, an add-parameter link and an optional
 * Point check box. The constructor stores the function, variable, list builder and admin flag,
 * then calls SetEnumeration, which reads those fields. The value typed or picked stays in the
 * combo box, is read through PValue, and is copied back to the variable only when Save is called.
 * In admin mode the Choose dialog sets the variable's EnumName instead of its value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Nevron.GraphicsCore;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using talvaRel.BLL;
using talvaRel.Classes;
using talvaRel.UX.Forms;

namespace talvaRel.UX.Controls
{
    public class cFunctionParameter : cParameterBase
    {
        public cFunctionParameter(dtoFunction function, dtoVariable variable, IListBuilder listBuilder, bool admin)
        {
            // This must run first, because every control field is null until the designer code
            // creates it.
            InitializeComponent();
            m_grouper.HeaderItem.Text = _T("Header");
            m_cbValue.Text = _T("type");
            m_lblName.Text = _T("parameter type");
            m_btnChoose.Text = _T("Choose") + " ...";
            m_linkAddParameter.Text = _T("Add Input Parameter");
            m_cbPoint.Text = _T("Point");
            m_function = function;
            m_parameter = variable;
            m_listBuilder = listBuilder;
            m_admin = admin;
            m_lblError.Text = string.Empty;
            // A one-image list is shared by the header and the name label, so index 0 on both
            // shows the image for the variable's data type.
            var imgList = new ImageList();
            imgList.Images.Add(Globals.Images.Get(variable.DataType));
            m_grouper.HeaderItem.ImageList = imgList;
            m_lblName.Item.ImageList = imgList;
            m_grouper.HeaderItem.ImageIndex = 0;
            m_lblName.Item.ImageIndex = 0;

            // This needs m_function, m_listBuilder and m_parameter, so it must stay after the
            // assignments above.
            SetEnumeration(m_parameter.ElementGuid);

            m_linkAddParameter.Click += m_linkAddParameter_Click;
            m_cbValue.SelectedIndexChanged += ComboBox_SelectedIndexChanged;
            m_cbValue.EditControl.TextChanged += EditControl_TextChanged;
            m_btnChoose.Click += ChooseButton_Click;
            // The Point box shows only when UxUtil.ShowPoint accepts the variable, and it starts
            // checked when the variable's offset is enabled; otherwise it is hidden.
            if (UxUtil.ShowPoint(variable))
            {
                m_cbPoint.Text = _T("Point");
                m_toolTip.SetToolTip(m_cbPoint, _T("Multiply this value by the chart's Point value, typially 0.00001"));
                if (variable.Offset.bOffsetEnabled)
                {
                    m_cbPoint.Checked = true;
                }
            }
            else
            {
                m_cbPoint.Visible = false;
            }
        }

        public override string EnumName
        {
            get { return m_parameter.EnumName; }
        }

        /// <summary>
        /// This returns the combo box's inner edit control, not the combo box itself.
        /// </summary>
        public override System.Windows.Forms.Control ValueTextBox
        {
            get
            {
                return m_cbValue.EditControl;
            }
        }

        /// <summary>
        /// This is the variable being edited; Save and the admin branch of Choose write into it.
        /// </summary>
        private dtoVariable m_parameter = null;
        private dtoFunction m_function = null;
        private IListBuilder m_listBuilder = null;
        private bool m_admin = false;
        void m_linkAddParameter_Click(object sender, EventArgs e)
        {
            createExtern(m_parameter);
        }

        /// <summary>
        /// Non-admin users pick from the choose lists for the element guid, with the current name
        /// and value passed to the dialog, and OK replaces PValue. Admins pick from one list of all
        /// enumerations, and OK writes EnumName straight into the variable without waiting for
        /// Save.
        /// </summary>
        private void ChooseButton_Click(object sender, EventArgs e)
        {
            if (!m_admin)
            {
                List<List<dtoChooseItem>> choose = m_listBuilder.GetChooseLists(m_parameter.ElementGuid, "");
                var f = new form_Choose(choose, PName, PValue);
                if (f.ShowDialog() == DialogResult.OK)
                {
                    PValue = f.SelectedName;
                }
            }
            else
            {
                List<dtoChooseItem> choose = m_listBuilder.GetAllEnumerations(false);
                var f = new form_Choose(new List<List<dtoChooseItem>>() { choose }, PName, PValue);
                if (f.ShowDialog() == DialogResult.OK)
                {
                    m_parameter.EnumName = f.SelectedName;
                }
            }
        }

        /// <summary>
        /// This is write-only: true disables each listed part and false enables them again.
        /// </summary>
        public override bool ReadOnly
        {
            set
            {
                m_grouper.Enabled = !value;
                tableLayoutPanel1.Enabled = !value;
                m_cbValue.Enabled = !value;
                m_lblName.Enabled = !value;
                m_lblError.Enabled = !value;
                m_btnChoose.Enabled = !value;
                m_linkAddParameter.Enabled = !value;
            }
        }

        public override string PType
        {
            get
            {
                return m_grouper.HeaderItem.Text;
            }
            set
            {
                m_grouper.HeaderItem.Text = value;
            }
        }

        /// <summary>
        /// Assignments are ignored, so the value always comes from the variable's DataType.
        /// </summary>
        public override string PDataType
        {
            get
            {
                return m_parameter.DataType;
            }
            set
            {
            }
        }

        public override string PName
        {
            get
            {
                // Every colon is removed, so a label reading "Period:" returns "Period".
                return m_lblName.Text.Replace(":","");            }
            set
            {
                m_lblName.Text = value;
            }
        }
        public override string PCategory
        {
            get
            {
                return m_parameter.ParmCategory;
            }
        }

        public override string PValue
        {
            // A null combo text is returned as an empty string.
            get
            {
                if (!string.IsNullOrEmpty(m_cbValue.Text))
                {
                    return m_cbValue.Text;
                }
                return string.Empty;
            }
            set
            {
                // Null or whitespace values are ignored, so the previous text stays in the box.
                if (!string.IsNullOrWhiteSpace(value))
                {
                    m_cbValue.Text = value;
                }
            }
        }
        /// <summary>
        /// This is only stored and returned here.
        /// </summary>
        private string m_defaultValue;
        public override string PDefaultValue
        {
            get { return m_defaultValue; }
            set { m_defaultValue = value; }
        }

        /// <summary>
        /// Until this runs, edits exist only in the combo box text.
        /// </summary>
        public override void Save()
        {
            m_parameter.Value = PValue;
        }

        public override bool Point
        {
            get
            {
                return m_cbPoint.Checked;
            }
            set 
            { 
                m_cbPoint.Checked = value; 
            }
        }

        public override bool IsParm
        {
            get
            {
                return true;
            }
        }



        #region Event Handlers
        /// <summary>
        /// Both handlers are attached in the constructor and do nothing, so text changes are seen
        /// only when PValue is read.
        /// </summary>
        private void EditControl_TextChanged(object sender, EventArgs e)
        {
        }

        private void ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        #endregion

        public void SetEnumeration(string guid)
        {
            // The function is looked up by LibraryFunctionName when that is not blank, and by Name
            // otherwise.
            string name = string.IsNullOrWhiteSpace(m_function.LibraryFunctionName) ? m_function.Name : m_function.LibraryFunctionName;
            var list = m_listBuilder.GetParameterAutoComplete(this.m_parameter.EnumName, name, m_parameter.Name, m_parameter.DataType);
            // A null list leaves the combo box with no items and its current text. Items are
            // appended without clearing, so a second call adds them again.
            if (list != null)
            {
                foreach (var name1 in list)
                {
                    var item = new NListBoxItem(name1);
                    m_cbValue.Items.Add(item);
                }
                if (m_cbValue.Items.Count > 0)
                {
                    // Selecting the first suggestion replaces the text set in the constructor.
                    m_cbValue.SelectedIndex = 0;
                }
                m_cbValue.EditControl.Multiline = false;
                m_cbValue.EditControl.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                m_cbValue.SetItemsAsAutoCompleteSource();
            }
        }

        public void SetError(string message)
        {
            var msg = message;
            // An empty message clears both the label and the ErrorProvider. Any other message gets
            // the name label in front: with the name "Period" and the message "is required", the
            // result is "Period is required".
            if (message != string.Empty)
            {
                msg = m_lblName.Text + " " + message;

            }
            m_lblError.Text = msg;
            this.m_error.SetError(m_cbValue, msg);
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private NGrouper m_grouper;
        private TableLayoutPanel tableLayoutPanel1;
        private NComboBox m_cbValue;
        private NRichTextLabel m_lblName;
        private ErrorProvider m_error;
        private Label m_lblError;
        private Button m_btnChoose;
        private LinkLabel m_linkAddParameter;
        private NCheckBox m_cbPoint;
        private ToolTip m_toolTip;

        /// <summary>
        /// The components container owns the ErrorProvider and ToolTip, so disposing it frees both.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The five table columns hold the name, value, Choose button, link and
        /// Point box, at widths of about 25, 35, 18, 13 and 9 percent.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_grouper = new NGrouper();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.m_cbValue = new NComboBox();
            this.m_lblName = new NRichTextLabel();
            this.m_btnChoose = new Button();
            this.m_linkAddParameter = new LinkLabel();
            this.m_lblError = new Label();
            this.m_error = new ErrorProvider(this.components);
            this.m_cbPoint = new NCheckBox();
            this.m_toolTip = new ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.m_grouper)).BeginInit();
            this.m_grouper.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_lblName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_error)).BeginInit();
            this.SuspendLayout();
            // 
            // m_grouper
            // 
            this.m_grouper.Controls.Add(this.tableLayoutPanel1);
            this.m_grouper.Controls.Add(this.m_lblError);
            this.m_grouper.Dock = DockStyle.Fill;
            this.m_grouper.FooterItem.ContentAlign = ContentAlignment.MiddleRight;
            this.m_grouper.FooterItem.Text = "";
            this.m_grouper.HeaderItem.ImageAlign = ContentAlignment.MiddleLeft;
            this.m_grouper.HeaderItem.Style.FontInfo = new NThemeFontInfo("Tahoma", 8.25F, FontStyleEx.Italic);
            this.m_grouper.HeaderItem.Text = "Header";
            this.m_grouper.HeaderStrokeInfo.Rounding = 5;
            this.m_grouper.Location = new System.Drawing.Point(0, 0);
            this.m_grouper.Name = "m_grouper";
            this.m_grouper.Size = new Size(600, 83);
            this.m_grouper.StrokeInfo.Rounding = 5;
            this.m_grouper.TabIndex = 0;
            this.m_grouper.Text = "nGrouper1";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25.00042F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 35.00059F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 18.00031F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 13.00022F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 8.998455F));
            this.tableLayoutPanel1.Controls.Add(this.m_cbValue, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_lblName, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_btnChoose, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_linkAddParameter, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_cbPoint, 4, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 24);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new Size(589, 51);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // m_cbValue
            // 
            this.m_cbValue.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.m_cbValue.Editable = true;
            this.m_cbValue.Location = new System.Drawing.Point(150, 14);
            this.m_cbValue.Name = "m_cbValue";
            this.m_cbValue.Size = new Size(200, 22);
            this.m_cbValue.TabIndex = 0;
            this.m_cbValue.Text = "type";
            // 
            // m_lblName
            // 
            this.m_lblName.Anchor = AnchorStyles.Right;
            this.m_lblName.BackColor = Color.Transparent;
            this.m_lblName.FillInfo.Color = Color.Transparent;
            this.m_lblName.FillInfo.FillStyle = FillStyle.Solid;
            this.m_lblName.Font = new Font("Microsoft Sans Serif", 11F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.m_lblName.Item.RightToLeft = RightToLeft.Yes;
            this.m_lblName.Item.Style.FontInfo = new NThemeFontInfo("Tahoma", 11F, FontStyleEx.Regular);
            this.m_lblName.Item.TextAlign = ContentAlignment.MiddleRight;
            this.m_lblName.Location = new System.Drawing.Point(5, 17);
            this.m_lblName.Name = "m_lblName";
            this.m_lblName.ShadowInfo.Draw = false;
            this.m_lblName.Size = new Size(139, 17);
            this.m_lblName.StrokeInfo.Color = Color.Transparent;
            this.m_lblName.StrokeInfo.FillStyle = FillStyle.Solid;
            this.m_lblName.TabIndex = 1;
            this.m_lblName.Text = "parameter type";
            // 
            // m_btnChoose
            // 
            this.m_btnChoose.Anchor = AnchorStyles.None;
            this.m_btnChoose.Location = new System.Drawing.Point(368, 14);
            this.m_btnChoose.Name = "m_btnChoose";
            this.m_btnChoose.Size = new Size(75, 23);
            this.m_btnChoose.TabIndex = 2;
            this.m_btnChoose.Text = "Choose ...";
            this.m_btnChoose.UseVisualStyleBackColor = true;
            // 
            // m_linkAddParameter
            // 
            this.m_linkAddParameter.Anchor = AnchorStyles.None;
            this.m_linkAddParameter.AutoSize = true;
            this.m_linkAddParameter.Location = new System.Drawing.Point(469, 12);
            this.m_linkAddParameter.Name = "m_linkAddParameter";
            this.m_linkAddParameter.Size = new Size(56, 26);
            this.m_linkAddParameter.TabIndex = 3;
            this.m_linkAddParameter.TabStop = true;
            this.m_linkAddParameter.Text = "Add Input Parameter";
            // 
            // m_lblError
            // 
            this.m_lblError.Anchor = AnchorStyles.None;
            this.m_lblError.AutoSize = true;
            this.m_lblError.BackColor = Color.Transparent;
            this.m_lblError.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, ((byte)(0)));
            this.m_lblError.ForeColor = Color.DarkBlue;
            this.m_lblError.Location = new System.Drawing.Point(434, 8);
            this.m_lblError.Name = "m_lblError";
            this.m_lblError.Size = new Size(41, 13);
            this.m_lblError.TabIndex = 2;
            this.m_lblError.Text = "label1";
            // 
            // m_error
            // 
            this.m_error.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            this.m_error.ContainerControl = this;
            // 
            // m_cbPoint
            // 
            this.m_cbPoint.Anchor = AnchorStyles.None;
            this.m_cbPoint.AutoSize = true;
            this.m_cbPoint.ButtonProperties.BorderOffset = 2;
            this.m_cbPoint.CheckAlign = ContentAlignment.BottomCenter;
            this.m_cbPoint.Location = new System.Drawing.Point(544, 10);
            this.m_cbPoint.Name = "m_cbPoint";
            this.m_cbPoint.Size = new Size(35, 31);
            this.m_cbPoint.TabIndex = 4;
            this.m_cbPoint.Text = "Point";
            this.m_cbPoint.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // cFunctionParameter
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.m_grouper);
            this.Name = "cFunctionParameter";
            this.Size = new Size(600, 83);
            ((System.ComponentModel.ISupportInitialize)(this.m_grouper)).EndInit();
            this.m_grouper.ResumeLayout(false);
            this.m_grouper.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_lblName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_error)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
