namespace talvaRel
{
	partial class SystemProperties
    {
        #region Fields (4) 

        private System.Windows.Forms.TableLayoutPanel m_table;
		private Nevron.UI.WinForm.Controls.NGalleryPanel m_panel;
        private Nevron.UI.WinForm.Controls.NGrouper m_grpManagers;
        private Nevron.UI.WinForm.Controls.NGrouper m_grpProperties;
        private System.Windows.Forms.PropertyGrid m_Grid;

        #endregion Fields 

        #region Methods (1) 

        // Private Methods (1) 

        private void InitializeComponent()
        {
            this.m_table = new System.Windows.Forms.TableLayoutPanel();
            this.m_grpProperties = new Nevron.UI.WinForm.Controls.NGrouper();
            this.m_Grid = new System.Windows.Forms.PropertyGrid();
            this.m_grpManagers = new Nevron.UI.WinForm.Controls.NGrouper();
            this.m_panel = new Nevron.UI.WinForm.Controls.NGalleryPanel();
            this.m_table.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_grpProperties)).BeginInit();
            this.m_grpProperties.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_grpManagers)).BeginInit();
            this.m_grpManagers.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_panel)).BeginInit();
            this.SuspendLayout();
            // 
            // m_table
            // 
            this.m_table.ColumnCount = 1;
            this.m_table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_table.Controls.Add(this.m_grpProperties, 0, 2);
            this.m_table.Controls.Add(this.m_grpManagers, 0, 1);
            this.m_table.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_table.Location = new System.Drawing.Point(0, 0);
            this.m_table.Name = "m_table";
            this.m_table.RowCount = 3;
            this.m_table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 1.162791F));
            this.m_table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 46.51163F));
            this.m_table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 52.32558F));
            this.m_table.Size = new System.Drawing.Size(380, 628);
            this.m_table.TabIndex = 0;
            // 
            // m_grpProperties
            // 
            this.m_grpProperties.Controls.Add(this.m_Grid);
            this.m_grpProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_grpProperties.FooterItem.ContentAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_grpProperties.FooterItem.Text = "";
            this.m_grpProperties.HeaderItem.Style.FontInfo = new Nevron.UI.NThemeFontInfo("Tahoma", 8.25F, Nevron.GraphicsCore.FontStyleEx.Bold);
            this.m_grpProperties.HeaderItem.Text = "Element Properties";
            this.m_grpProperties.HeaderStrokeInfo.Rounding = 5;
            this.m_grpProperties.Location = new System.Drawing.Point(3, 302);
            this.m_grpProperties.Name = "m_grpProperties";
            this.m_grpProperties.Size = new System.Drawing.Size(374, 323);
            this.m_grpProperties.StrokeInfo.Rounding = 5;
            this.m_grpProperties.TabIndex = 2;
            this.m_grpProperties.Text = "nGrouper1";
            // 
            // m_Grid
            // 
            this.m_Grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_Grid.HelpBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.m_Grid.HelpForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.m_Grid.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.m_Grid.Location = new System.Drawing.Point(3, 24);
            this.m_Grid.Name = "m_Grid";
            this.m_Grid.Size = new System.Drawing.Size(363, 291);
            this.m_Grid.TabIndex = 0;
            this.m_Grid.ViewBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            this.m_Grid.ViewForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            // 
            // m_grpManagers
            // 
            this.m_grpManagers.Controls.Add(this.m_panel);
            this.m_grpManagers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_grpManagers.FooterItem.ContentAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_grpManagers.FooterItem.Text = "";
            this.m_grpManagers.HeaderItem.Style.FontInfo = new Nevron.UI.NThemeFontInfo("Tahoma", 8.25F, Nevron.GraphicsCore.FontStyleEx.Bold);
            this.m_grpManagers.HeaderItem.Text = "System Managers";
            this.m_grpManagers.HeaderStrokeInfo.Rounding = 5;
            this.m_grpManagers.Location = new System.Drawing.Point(3, 10);
            this.m_grpManagers.Name = "m_grpManagers";
            this.m_grpManagers.Size = new System.Drawing.Size(374, 286);
            this.m_grpManagers.StrokeInfo.Rounding = 5;
            this.m_grpManagers.TabIndex = 3;
            this.m_grpManagers.Text = "nGrouper2";
            // 
            // m_panel
            // 
            this.m_panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panel.ItemLayout = Nevron.UI.WinForm.Controls.GalleryPanelLayout.Grid;
            this.m_panel.Location = new System.Drawing.Point(3, 24);
            this.m_panel.Name = "m_panel";
            this.m_panel.Size = new System.Drawing.Size(363, 254);
            this.m_panel.TabIndex = 1;
            this.m_panel.Text = "nGalleryPanel1";
            // 
            // SystemProperties
            // 
            this.Controls.Add(this.m_table);
            this.Name = "SystemProperties";
            this.Size = new System.Drawing.Size(380, 628);
            this.m_table.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_grpProperties)).EndInit();
            this.m_grpProperties.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_grpManagers)).EndInit();
            this.m_grpManagers.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_panel)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion Methods 
	}
}
