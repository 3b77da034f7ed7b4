namespace talvaRel
{
	partial class SplashForm
	{
		#region Fields (2) 

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private Nevron.UI.WinForm.Controls.NWaitingBar m_waitingBar;
		private System.Windows.Forms.PictureBox m_pictureBox;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;

		#endregion Fields 

		#region Constructors (1) 

		public SplashForm()
		{
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;

			this.InitializeComponent();

			this.m_waitingBar.BeginWait();

			try
			{
				string logoPath = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "earth.gif");
				if (System.IO.File.Exists(logoPath))
				{
					this.m_pictureBox.Image = new System.Drawing.Bitmap(logoPath);
				}
			}
			catch (System.Exception)
			{
			}

			this.m_waitingBar.Palette.Scheme = Nevron.UI.WinForm.Controls.ColorScheme.Web2007;
		}

		#endregion Constructors 

		#region Properties (1) 

		public string WaitText
		{
			set { this.m_waitingBar.Text = value; }
		}

		#endregion Properties 

		#region Methods (2) 

		// Protected Methods (1) 

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		// Private Methods (1) 

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_waitingBar = new Nevron.UI.WinForm.Controls.NWaitingBar();
			this.m_pictureBox = new System.Windows.Forms.PictureBox();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBox)).BeginInit();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_waitingBar
			// 
			this.m_waitingBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.m_waitingBar.Border.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
			this.m_waitingBar.Border.InteractiveBorder = true;
			this.m_waitingBar.Border.Style = Nevron.UI.BorderStyle3D.Raised;
			this.m_waitingBar.Location = new System.Drawing.Point(8, 273);
			this.m_waitingBar.Name = "m_waitingBar";
			this.m_waitingBar.Palette.BlendStyle = Nevron.UI.BlendStyle.ExtraQuick;
			this.m_waitingBar.Properties.DisplayText = false;
			this.m_waitingBar.Properties.Style = Nevron.UI.WinForm.Controls.ProgressBarStyle.Marquee;
			this.m_waitingBar.Size = new System.Drawing.Size(266, 24);
			this.m_waitingBar.TabIndex = 1;
			this.m_waitingBar.Text = "nWaitingBar1";
			// 
			// m_pictureBox
			// 
			this.m_pictureBox.BackColor = System.Drawing.Color.Transparent;
			this.m_pictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_pictureBox.ErrorImage = null;
			this.m_pictureBox.InitialImage = null;
			this.m_pictureBox.Location = new System.Drawing.Point(8, 3);
			this.m_pictureBox.Name = "m_pictureBox";
			this.m_pictureBox.Size = new System.Drawing.Size(266, 264);
			this.m_pictureBox.TabIndex = 3;
			this.m_pictureBox.TabStop = false;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 3;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 2F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 96F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 2F));
			this.tableLayoutPanel1.Controls.Add(this.m_waitingBar, 1, 3);
			this.tableLayoutPanel1.Controls.Add(this.m_pictureBox, 1, 2);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 4;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 0F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 0F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 90F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(284, 300);
			this.tableLayoutPanel1.TabIndex = 4;
			// 
			// SplashForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.ClientSize = new System.Drawing.Size(284, 300);
			this.Controls.Add(this.tableLayoutPanel1);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SplashForm";
			this.Palette.BlendStyle = Nevron.UI.BlendStyle.ExtraQuick;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "SplashForm";
			this.TransparencyKey = System.Drawing.Color.Pink;
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBox)).EndInit();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion Methods 
	}
}
