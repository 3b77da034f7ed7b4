/*
 * Stores a font size, not a full font: the dialog opens at the current size, and only the chosen
 * size comes back as text.
 */
using System;
using System.Windows.Forms;
using talvaRel.BLL;

namespace talvaRel.UX.Controls {
    public class cOptionFont : cOptionBase {

        public cOptionFont(dtoOption option) : base(option) {
            m_lblValue.Text = option.Value;
            m_button.Click += new EventHandler(m_button_Click);
        }

        private void m_button_Click(object sender, EventArgs e) {
            // An empty or blank label falls back to 12.0. A label that float.Parse cannot read in
            // the current culture throws.
            var value = (string.IsNullOrWhiteSpace(this.OptionValue.Trim()) ? "12.0" : this.OptionValue.Trim());
            var fd = new FontDialog() { Font = new System.Drawing.Font("", float.Parse(value)) };
            if (fd.ShowDialog() == DialogResult.OK) {
                this.OptionValue = fd.Font.Size.ToString();
            }
        }

        public override string OptionValue {
            get {
                return m_lblValue.Text;
            }
            set {
                m_lblValue.Text = value;
            }
        }
    }
}
