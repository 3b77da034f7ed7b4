/*
 * A small modal dialog that collects one string through an editable combo box, optionally filled
 * with a list of choices. The caller passes an initial value, an optional choice list and a width,
 * shows the dialog, then reads Value. The dialog closes with OK or Cancel through the DialogResult
 * set on the two buttons, by click or by Enter or Escape.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Nevron.UI.WinForm.Controls;

using talvaRel.BLL;
using talvaRel.UX.Controls;

using MindFusion.Diagramming.WinForms;


namespace talvaRel.UX.Forms
{
    public class form_EnterValue : NForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private cButtonRound m_btnCancel;
        private cButtonRound m_btnOK;
        private ComboBox m_comboBox;


        //--------------------------------------------------------------------------
        //
        public form_EnterValue(string value,List<string> enums=null, int width = 275)
        {
            InitializeComponent();

            // Only the width comes from the caller; the height stays at the designer value.
            this.Size = new System.Drawing.Size(width, this.Size.Height);

            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Icon = Globals.Images.GetIcon("ACCOUNT");
            this.Text      = Globals.Text._T("Enter Value");

            // The Button of each round control is added to the form and used as AcceptButton and
            // CancelButton, so Enter and Escape close the dialog with the DialogResult assigned
            // below.
            this.Controls.Add(m_btnOK.Button);
            this.Controls.Add(m_btnCancel.Button);
            this.AcceptButton = m_btnOK.Button;
            this.CancelButton = m_btnCancel.Button;
            m_btnCancel.Button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            m_btnOK.Button.DialogResult = System.Windows.Forms.DialogResult.OK;

            if(enums != null)
            {
                m_comboBox.Items.AddRange(enums.ToArray());
                // When a list is given, it must hold at least one entry, because index 0 is
                // selected so the first choice shows by default.
                m_comboBox.SelectedIndex = 0;
            }

            // An empty value keeps the preselected first choice; any other value replaces the text
            // and, since the box is editable, need not be one of the choices.
            if (value != string.Empty)
                this.Value = value;
        }

        //--------------------------------------------------------------------------
        //
        public string Value
        {
            // Returns the combo box text, so typed text is returned as well as a picked item.
            get { return m_comboBox.Text; }
            set { m_comboBox.Text = value; }
         }

        //--------------------------------------------------------------------------
        //
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_btnOK = new talvaRel.UX.Controls.cButtonRound();
            this.m_btnCancel = new talvaRel.UX.Controls.cButtonRound();
            this.m_comboBox = new System.Windows.Forms.ComboBox();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_btnOK)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_btnCancel)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 5.555555F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 44.44444F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 44.44444F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 5.555555F));
            this.tableLayoutPanel1.Controls.Add(this.m_btnOK, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.m_btnCancel, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.m_comboBox, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 71.94244F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 28.05755F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(250, 139);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // m_btnOK
            // 
            this.m_btnOK.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.m_btnOK.FillInfo.FillStyle = Nevron.UI.WinForm.Controls.FillStyle.Gradient;
            this.m_btnOK.FillInfo.Gradient2 = System.Drawing.Color.AliceBlue;
            this.m_btnOK.FillInfo.GradientStyle = Nevron.UI.WinForm.Controls.GradientStyle.BackwardDiagonal;
            this.m_btnOK.Location = new System.Drawing.Point(71, 108);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Size = new System.Drawing.Size(50, 23);
            this.m_btnOK.StrokeInfo.Rounding = 2;
            this.m_btnOK.TabIndex = 2;
            this.m_btnOK.Text = "   OK";
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.m_btnCancel.FillInfo.FillStyle = Nevron.UI.WinForm.Controls.FillStyle.Gradient;
            this.m_btnCancel.FillInfo.Gradient2 = System.Drawing.Color.AliceBlue;
            this.m_btnCancel.FillInfo.GradientStyle = Nevron.UI.WinForm.Controls.GradientStyle.BackwardDiagonal;
            this.m_btnCancel.Location = new System.Drawing.Point(127, 108);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(50, 23);
            this.m_btnCancel.StrokeInfo.Rounding = 2;
            this.m_btnCancel.TabIndex = 1;
            this.m_btnCancel.Text = "Cancel";
            // 
            // m_comboBox
            // 
            this.m_comboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.SetColumnSpan(this.m_comboBox, 2);
            this.m_comboBox.FormattingEnabled = true;
            this.m_comboBox.Location = new System.Drawing.Point(16, 39);
            this.m_comboBox.Name = "m_comboBox";
            this.m_comboBox.Size = new System.Drawing.Size(216, 21);
            this.m_comboBox.TabIndex = 3;
            // 
            // form_EnterValue
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(250, 139);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "form_EnterValue";
            this.Text = "form_link";
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_btnOK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_btnCancel)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
