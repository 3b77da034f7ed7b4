namespace Shell
{
    partial class ZoomControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_TrackBar = new Nevron.UI.WinForm.Controls.NTrackBar();
            this.m_tbPercent = new Nevron.UI.WinForm.Controls.NTextBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_rtlMinus = new Nevron.UI.WinForm.Controls.NRichTextLabel();
            this.m_rtlPlus = new Nevron.UI.WinForm.Controls.NRichTextLabel();
            ((System.ComponentModel.ISupportInitialize)(this.m_TrackBar)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_rtlMinus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_rtlPlus)).BeginInit();
            this.SuspendLayout();
            // 
            // m_TrackBar
            // 
            this.m_TrackBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_TrackBar.Location = new System.Drawing.Point(96, 3);
            this.m_TrackBar.Name = "m_TrackBar";
            this.m_TrackBar.Size = new System.Drawing.Size(128, 38);
            this.m_TrackBar.TabIndex = 0;
            this.m_TrackBar.Text = "nTrackBar1";
            // 
            // m_tbPercent
            // 
            this.m_tbPercent.Border.Style = Nevron.UI.BorderStyle3D.Sunken;
            this.m_tbPercent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tbPercent.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_tbPercent.Location = new System.Drawing.Point(3, 3);
            this.m_tbPercent.Name = "m_tbPercent";
            this.m_tbPercent.ReadOnly = true;
            this.m_tbPercent.Size = new System.Drawing.Size(47, 12);
            this.m_tbPercent.TabIndex = 3;
            this.m_tbPercent.Text = "150";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.tableLayoutPanel1.Controls.Add(this.m_rtlPlus, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_TrackBar, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_tbPercent, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_rtlMinus, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(268, 18);
            this.tableLayoutPanel1.TabIndex = 4;
            // 
            // m_rtlMinus
            // 
            this.m_rtlMinus.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_rtlMinus.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.m_rtlMinus.Item.Style.FontInfo = new Nevron.UI.NThemeFontInfo("Tahoma", 12F, Nevron.GraphicsCore.FontStyleEx.Bold);
            this.m_rtlMinus.Location = new System.Drawing.Point(63, 3);
            this.m_rtlMinus.Name = "m_rtlMinus";
            this.m_rtlMinus.Size = new System.Drawing.Size(20, 12);
            this.m_rtlMinus.StrokeInfo.Rounding = 50;
            this.m_rtlMinus.TabIndex = 4;
            this.m_rtlMinus.Text = " ";
            // 
            // m_rtlPlus
            // 
            this.m_rtlPlus.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_rtlPlus.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.m_rtlPlus.Item.Style.FontInfo = new Nevron.UI.NThemeFontInfo("Tahoma", 12F, Nevron.GraphicsCore.FontStyleEx.Bold);
            this.m_rtlPlus.Location = new System.Drawing.Point(237, 3);
            this.m_rtlPlus.Name = "m_rtlPlus";
            this.m_rtlPlus.Size = new System.Drawing.Size(20, 12);
            this.m_rtlPlus.StrokeInfo.Rounding = 50;
            this.m_rtlPlus.TabIndex = 5;
            // 
            // ZoomControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ZoomControl";
            this.Size = new System.Drawing.Size(268, 18);
            ((System.ComponentModel.ISupportInitialize)(this.m_TrackBar)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_rtlMinus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_rtlPlus)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Nevron.UI.WinForm.Controls.NTrackBar m_TrackBar;
        private Nevron.UI.WinForm.Controls.NTextBox m_tbPercent;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private Nevron.UI.WinForm.Controls.NRichTextLabel m_rtlPlus;
        private Nevron.UI.WinForm.Controls.NRichTextLabel m_rtlMinus;
    }
}
