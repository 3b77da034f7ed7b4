/*
 * Lists the given systems, one row each with name and time stamp, and keeps the row's element guid
 * in its Tag. The first row starts selected, a double click answers OK, and SystemGuid reads the
 * selected row's guid, or null when no row is selected.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Nevron.UI.WinForm.Controls;
using talvaRel.BLL;

namespace talvaRel.UX.Forms
{
    /// <summary>
    /// Lists the saved systems; the chosen one's guid is SystemGuid.
    /// </summary>
    public class form_OpenSystem : NForm
    {
        private ListView m_list = new ListView();

        public form_OpenSystem(List<dtoFunction> systems)
        {
            this.Text = Globals.Text._T("Open System");
            this.Size = new Size(420, 360);
            this.StartPosition = FormStartPosition.CenterScreen;

            m_list.View = View.Details;
            m_list.FullRowSelect = true;
            m_list.MultiSelect = false;
            m_list.HideSelection = false;
            m_list.Dock = DockStyle.Fill;
            m_list.SmallImageList = Globals.Images.Get(new[] { "system" });
            m_list.Columns.Add(Globals.Text._T("System"), 220);
            m_list.Columns.Add(Globals.Text._T("Last used"), 160);
            foreach (dtoFunction system in systems)
            {
                // Image index 0 is the first image of the list built from "system", so every row
                // shows the same icon.
                ListViewItem item = new ListViewItem(new[] { system.Name, system.TimeStamp }, 0);
                item.Tag = system.ElementGuid;
                m_list.Items.Add(item);
            }
            // An empty list leaves nothing selected, so SystemGuid stays null even if OK is
            // pressed.
            if (m_list.Items.Count > 0)
                m_list.Items[0].Selected = true;
            m_list.DoubleClick += (s, e) => { DialogResult = DialogResult.OK; };

            this.Controls.Add(m_list);
            this.Controls.Add(form_MultiLineText.OkCancelPanel(this));
        }

        public string SystemGuid
        {
            get { return m_list.SelectedItems.Count > 0 ? m_list.SelectedItems[0].Tag as string : null; }
        }
    }
}
