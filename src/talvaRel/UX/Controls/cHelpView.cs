/*
 * Hosts one docked, scrollable text box for help text, exposed through HelpTextBox so callers fill
 * it directly; the designer placeholder text remains until they do.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace talvaRel.UX.Controls {
	public class cHelpView : UserControl {
		private IContainer components;
		private Nevron.UI.WinForm.Controls.NTextBox m_helptext;

		public cHelpView() {
			InitializeComponent();
		}

		public Nevron.UI.WinForm.Controls.NTextBox HelpTextBox {  get {return m_helptext;} }

		protected override void Dispose(bool disposing) {
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			m_helptext = new Nevron.UI.WinForm.Controls.NTextBox();
			this.SuspendLayout();
			// m_helptext
			m_helptext.Dock = DockStyle.Fill;
			m_helptext.Location = new Point(0, 0);
			m_helptext.Name = "m_helptext";
			m_helptext.ScrollBars = ScrollBars.Both;
			m_helptext.Size = new Size(271, 564);
			m_helptext.TabIndex = 0;
			m_helptext.Text = "nTextBox1";
			// cHelpView
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(m_helptext);
			this.Name = "m_tbHelpView";
			this.Size = new Size(271, 564);
			this.ResumeLayout(false);
		}

	}
}
