/*
 * Shows the given text in a monospaced, multi-line box with no word wrap, in a centred dialog of
 * the given width, and returns the edited text through Value. Its static OkCancelPanel builds the
 * bottom OK and Cancel row that the other dialogs here also add.
 */
using System.Drawing;
using System.Windows.Forms;

using Nevron.UI.WinForm.Controls;

namespace talvaRel.UX.Forms
{
    /// <summary>
    /// Edits a longer text, such as an element's export JSON, with OK and Cancel.
    /// </summary>
    public class form_MultiLineText : NForm
    {
        private TextBox m_textBox = new TextBox();

        public form_MultiLineText(string text, int width)
        {
            this.Text = Globals.Text._T("Edit");
            this.Size = new Size(width, 600);
            this.StartPosition = FormStartPosition.CenterScreen;

            m_textBox.Multiline = true;
            // Without this, Enter in the box would press the form's AcceptButton and close the
            // dialog instead of starting a new line.
            m_textBox.AcceptsReturn = true;
            m_textBox.ScrollBars = ScrollBars.Both;
            m_textBox.WordWrap = false;
            m_textBox.Font = new Font(FontFamily.GenericMonospace, 9);
            m_textBox.Dock = DockStyle.Fill;
            m_textBox.Text = text;

            // The filled box is added before the bottom panel because WinForms docks the
            // last-added control first. In the other order the box would cover the buttons.
            this.Controls.Add(m_textBox);
            this.Controls.Add(OkCancelPanel(this));
        }

        public string Value
        {
            get { return m_textBox.Text; }
        }

        /// <summary>
        /// OK and Cancel at the bottom of a dialog; Enter and Escape answer them.
        /// </summary>
        internal static FlowLayoutPanel OkCancelPanel(Form form)
        {
            Button ok = new Button { Text = Globals.Text._T("OK"), DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = Globals.Text._T("Cancel"), DialogResult = DialogResult.Cancel };
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            // With right-to-left flow, Cancel sits at the right edge and OK sits to its left.
            panel.Controls.Add(cancel);
            panel.Controls.Add(ok);
            form.AcceptButton = ok;
            form.CancelButton = cancel;
            return panel;
        }
    }
}
