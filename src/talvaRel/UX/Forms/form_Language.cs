using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Nevron.UI.WinForm.Controls;
using talvaRel.BLL;

namespace talvaRel.UX.Forms
{
    /// <summary>
    /// Picks one of the configured languages, shown with its flag.
    /// </summary>
    public class form_Language : NForm
    {
        private ListView m_list = new ListView();

        public form_Language(string culture)
        {
            this.Text = Globals.Text._T("Language");
            this.Size = new Size(300, 320);
            this.StartPosition = FormStartPosition.CenterScreen;

            m_list.View = View.SmallIcon;
            m_list.MultiSelect = false;
            m_list.HideSelection = false;
            m_list.Dock = DockStyle.Fill;
            m_list.SmallImageList = Globals.Images.FlagImageList;
            // The flag list holds the languages in the order GetAll returns them, so the
            // position is the image index.
            int index = 0;
            foreach (dtoLanguage language in new Language().GetAll())
            {
                ListViewItem item = new ListViewItem(language.Name, index++);
                item.Tag = language;
                item.Selected = language.Lang == culture;
                m_list.Items.Add(item);
            }
            m_list.DoubleClick += (s, e) => { DialogResult = DialogResult.OK; };
            // OK with no language chosen changes nothing.
            this.FormClosing += (s, e) => { if (DtoLanguage == null) DialogResult = DialogResult.Cancel; };

            this.Controls.Add(m_list);
            this.Controls.Add(form_MultiLineText.OkCancelPanel(this));
        }

        public dtoLanguage DtoLanguage
        {
            get { return m_list.SelectedItems.Cast<ListViewItem>().Select(i => i.Tag as dtoLanguage).FirstOrDefault(); }
        }

        /// <summary>
        /// The name shown beside the flag on the language button.
        /// </summary>
        public string FlagName
        {
            get { return DtoLanguage != null ? DtoLanguage.Name : ""; }
        }
    }
}
