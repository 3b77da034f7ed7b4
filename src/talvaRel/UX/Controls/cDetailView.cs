/*
 * Shows read-only detail text in an embedded browser, or in a rich text box when the browser has
 * no Document after navigating to about:blank. The constructor and both DetailText accessors
 * choose the path by testing m_webBrowser.Document for null, so display and reads stay on the same
 * widget.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace talvaRel.UX.Controls {
	public class cDetailView : UserControl {
		private IContainer components;
		private Nevron.UI.WinForm.Controls.NRichTextBox m_rtbText;
		private TableLayoutPanel tableLayoutPanel1;
		private WebBrowser m_webBrowser;

		public cDetailView() {
			InitializeComponent();
			m_webBrowser.Navigate("about:blank");
			// Without a browser engine (Mono) there is no Document; the text box shows the
			// details instead.
			if (m_webBrowser.Document == null) {
				// Column 0 holds the text box and column 1 the browser, so this swaps the
				// designer's 0/100 percent widths.
				tableLayoutPanel1.ColumnStyles[0].Width = 100F;
				tableLayoutPanel1.ColumnStyles[1].Width = 0F;
				m_rtbText.Dock = DockStyle.Fill;
				m_rtbText.Visible = true;
				return;
			}
			m_webBrowser.Document.OpenNew(false);

		}

		public string DetailText {
			get {return m_webBrowser.Document == null ? m_rtbText.Text : m_webBrowser.DocumentText;}
			set {
				if (m_webBrowser.Document == null) {
					m_rtbText.Text = value;
					return;
				}
				// Each set opens a new document and writes into it, while the getter
				// reads DocumentText.
				m_webBrowser.Document.OpenNew(false).Write(value);
				m_webBrowser.Refresh();
			}
		}

		protected override void Dispose(bool disposing) {
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			m_rtbText = new Nevron.UI.WinForm.Controls.NRichTextBox();
			tableLayoutPanel1 = new TableLayoutPanel();
			m_webBrowser = new WebBrowser();
			tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// m_rtbText
			m_rtbText.Location = new Point(3, 3);
			m_rtbText.Name = "m_rtbText";
			m_rtbText.ReadOnly = true;
			m_rtbText.ScrollBars = RichTextBoxScrollBars.ForcedBoth;
			m_rtbText.Size = new Size(1, 66);
			m_rtbText.TabIndex = 0;
			m_rtbText.Text = "Details ...";
			m_rtbText.Visible = false;
			// tableLayoutPanel1
			tableLayoutPanel1.ColumnCount = 2;
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 0F));
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			tableLayoutPanel1.Controls.Add(m_rtbText, 0, 0);
			tableLayoutPanel1.Controls.Add(m_webBrowser, 1, 0);
			tableLayoutPanel1.Dock = DockStyle.Fill;
			tableLayoutPanel1.Location = new Point(0, 0);
			tableLayoutPanel1.Name = "tableLayoutPanel1";
			tableLayoutPanel1.RowCount = 1;
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			tableLayoutPanel1.Size = new Size(447, 72);
			tableLayoutPanel1.TabIndex = 1;
			// m_webBrowser
			m_webBrowser.Dock = DockStyle.Fill;
			m_webBrowser.Location = new Point(3, 3);
			m_webBrowser.MinimumSize = new Size(20, 20);
			m_webBrowser.Name = "m_webBrowser";
			m_webBrowser.Size = new Size(441, 66);
			m_webBrowser.TabIndex = 1;
			// cDetailView
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(tableLayoutPanel1);
			this.Name = "cDetailView";
			this.Size = new Size(447, 72);
			tableLayoutPanel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

	}
}
