/*
 * Lets the user pick a file for an option with an open-file dialog and shows the chosen full path
 * in the value label, which is the option's value. Cancelling leaves it unchanged.
 */
using System;
using System.Windows.Forms;
using talvaRel.BLL;

namespace talvaRel.UX.Controls {
    public class cOptionFileName : cOptionBase {

        public cOptionFileName(dtoOption option) : base(option) {
            m_lblValue.Text = option.Value;
            m_button.Click += new EventHandler(m_button_Click);
        }

        private void m_button_Click(object sender, EventArgs e) {
            var openFileDialog1 = new OpenFileDialog();
            openFileDialog1.Title = _T("Set ") + m_option.Name;
            // DefaultValue serves as the file pattern, not as a default path, and *.exe is used
            // when it is empty. For Name "Editor" with no default, the filter reads "Editor File
            // (*.exe)|*.exe|All Files (*)|*.*".
            string fileExtension = "*.exe";
            if (!string.IsNullOrEmpty(m_option.DefaultValue)) {
                fileExtension = m_option.DefaultValue;
            }
            string filter = m_option.Name + " File (" + fileExtension + ")|" + fileExtension;
            filter += "|";
            filter += "All Files (*)|*.*";
            openFileDialog1.Filter = filter;
            // FilterIndex is one-based, so this selects the option-specific pattern rather than
            // All Files.
            openFileDialog1.FilterIndex = 1;
            openFileDialog1.RestoreDirectory = true;

            if (openFileDialog1.ShowDialog() == DialogResult.OK) {
                this.OptionValue = openFileDialog1.FileName;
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
