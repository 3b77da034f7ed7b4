/*
 * Shows a boolean option as a toggle: the button carries the translated yes or no text, the value
 * label carries the translated true or false text, and each click flips both.
 */
using System;
using System.Windows.Forms;
using talvaRel.BLL;

namespace talvaRel.UX.Controls {
    public class cOptionBool : cOptionBase {
        public cOptionBool(dtoOption option)
            : base(option) {
            // Lowercased so that a stored value such as "True" matches m_true when that translated
            // text is lowercase.
            this.OptionValue = option.Value.ToLower();
            m_button.Click += new EventHandler(m_button_Click);
        }

        private void m_button_Click(object sender, EventArgs e) {
            if (m_button.Text == m_yes) {
                m_button.Text = m_no;
                this.OptionValue = m_false;
                return;
            }
            m_button.Text = m_yes;
            this.OptionValue = m_true;
        }

        public override string OptionValue {
            get { return m_lblValue.Text; }
            // Any text other than m_true, including empty, shows as no on the button but is kept
            // in the label as given.
            set { m_button.Text = (value == m_true ? m_yes : m_no); m_lblValue.Text = value; }
        }
    }
}
