namespace talvaRel.UX.Controls {
    partial class cOptionBase {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null))  {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_linkHelp = new System.Windows.Forms.LinkLabel();
            this.m_lblValue = new System.Windows.Forms.Label();
            this.m_llReset = new System.Windows.Forms.LinkLabel();
            this.m_lblName = new System.Windows.Forms.Label();
            this.m_button = new System.Windows.Forms.Button();
            this.m_toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 23F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 42F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.tableLayoutPanel1.Controls.Add(this.m_linkHelp, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_lblValue, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_llReset, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_lblName, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_button, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(450, 37);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // m_linkHelp
            // 
            this.m_linkHelp.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_linkHelp.AutoSize = true;
            this.m_linkHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_linkHelp.Location = new System.Drawing.Point(405, 11);
            this.m_linkHelp.Name = "m_linkHelp";
            this.m_linkHelp.Size = new System.Drawing.Size(33, 15);
            this.m_linkHelp.TabIndex = 2;
            this.m_linkHelp.TabStop = true;
            this.m_linkHelp.Text = "Help";
            // 
            // m_lblValue
            // 
            this.m_lblValue.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.m_lblValue.AutoSize = true;
            this.m_lblValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblValue.ForeColor = System.Drawing.Color.Red;
            this.m_lblValue.Location = new System.Drawing.Point(151, 11);
            this.m_lblValue.Name = "m_lblValue";
            this.m_lblValue.Size = new System.Drawing.Size(38, 15);
            this.m_lblValue.TabIndex = 1;
            this.m_lblValue.Text = "Value";
            // 
            // m_llReset
            // 
            this.m_llReset.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_llReset.AutoSize = true;
            this.m_llReset.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_llReset.Location = new System.Drawing.Point(345, 11);
            this.m_llReset.Name = "m_llReset";
            this.m_llReset.Size = new System.Drawing.Size(39, 15);
            this.m_llReset.TabIndex = 3;
            this.m_llReset.TabStop = true;
            this.m_llReset.Text = "Reset";
            // 
            // m_lblName
            // 
            this.m_lblName.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.m_lblName.AutoSize = true;
            this.m_lblName.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblName.Location = new System.Drawing.Point(52, 9);
            this.m_lblName.Name = "m_lblName";
            this.m_lblName.Size = new System.Drawing.Size(48, 18);
            this.m_lblName.TabIndex = 4;
            this.m_lblName.Text = "Name";
            // 
            // m_button
            // 
            this.m_button.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_button.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_button.Location = new System.Drawing.Point(112, 7);
            this.m_button.Name = "m_button";
            this.m_button.Size = new System.Drawing.Size(27, 23);
            this.m_button.TabIndex = 5;
            this.m_button.Text = "Y";
            this.m_button.UseVisualStyleBackColor = true;
            // 
            // cOptionBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "cOptionBase";
            this.Size = new System.Drawing.Size(450, 37);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        protected System.Windows.Forms.Label m_lblValue;
        protected System.Windows.Forms.LinkLabel m_linkHelp;
        protected System.Windows.Forms.ToolTip m_toolTip;
        protected System.Windows.Forms.LinkLabel m_llReset;
        private System.Windows.Forms.Label m_lblName;
        protected System.Windows.Forms.Button m_button;
    }
}
