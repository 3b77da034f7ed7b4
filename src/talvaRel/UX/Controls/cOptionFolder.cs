/*
 * Lets the user pick a folder with the standard folder browser and stores the selected path as the
 * option's value in the value label. Cancelling leaves it unchanged.
 */
using System;
using System.Windows.Forms;
using talvaRel.BLL;

namespace talvaRel.UX.Controls {
    public class cOptionFolder : cOptionBase {

        public cOptionFolder(dtoOption option) : base(option) {
            m_lblValue.Text = option.Value;
            m_button.Click += new EventHandler(m_button_Click);
        }

        private void m_button_Click(object sender, EventArgs e) {
            var dlg = new FolderBrowserDialog();
            dlg.Description = _T("Set ") + m_option.Name;
            // Browsing starts at My Computer and offers no new-folder button, so only existing
            // folders can be chosen.
            dlg.ShowNewFolderButton = false;
            dlg.RootFolder = Environment.SpecialFolder.MyComputer;
            DialogResult result = dlg.ShowDialog();
            if (result == DialogResult.OK) {
                this.OptionValue = dlg.SelectedPath;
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
