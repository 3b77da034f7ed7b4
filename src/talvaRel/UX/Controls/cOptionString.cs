/*
 * Edits a free-text option through form_EnterValue, seeding it with the current label text and the
 * option's enum list. Only an OK result replaces the value.
 */
using System;
using System.Windows.Forms;
using talvaRel.BLL;
using talvaRel.UX.Forms;

namespace talvaRel.UX.Controls {
    public class cOptionString : cOptionBase {

        public cOptionString(dtoOption option)
            : base(option) {
                m_lblValue.Text = option.Value;
                m_button.Click += new EventHandler(m_button_Click);
        }

        private void m_button_Click(object sender, EventArgs e) {
            var form = new form_EnterValue(this.OptionValue,this.OptionEnumList,275);
            if (form.ShowDialog() == DialogResult.OK) {
                this.OptionValue = form.Value;
            }
        }

        /// <summary>
        /// The getter and setter use the label directly, so the shown text is the value reported to
        /// callers.
        /// </summary>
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
