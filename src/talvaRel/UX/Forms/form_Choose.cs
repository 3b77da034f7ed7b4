using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Nevron.UI.WinForm.Controls;

using talvaRel.BLL;
using talvaRel.UX.Controls;

namespace talvaRel.UX.Forms
{
    /// <summary>
    /// Picks a value from several lists, one tab per list. A click on a row puts its name in the
    /// value box, where it may still be edited; a double click also answers OK.
    /// </summary>
    public class form_Choose : NForm
    {
        private TabControl m_tabs = new TabControl();
        private TextBox m_tbValue = new TextBox();

        /// <summary>
        /// Empty lists get no tab. The tab holding currentValue is shown first, with that row
        /// selected.
        /// </summary>
        public form_Choose(List<List<dtoChooseItem>> lists, string name, string currentValue)
        {
            this.Text = Globals.Text._T("Choose") + (string.IsNullOrEmpty(name) ? "" : " - " + name.Replace(":", ""));
            this.Icon = Globals.Images.GetIcon("choose");
            this.Size = new Size(760, 480);
            this.StartPosition = FormStartPosition.CenterScreen;

            m_tabs.Dock = DockStyle.Fill;
            bool found = false;
            foreach (List<dtoChooseItem> list in lists.Where(l => l != null && l.Count > 0))
            {
                TabPage page = new TabPage(string.IsNullOrEmpty(list[0].ListName) ? Globals.Text._T("List") + " " + (m_tabs.TabCount + 1) : list[0].ListName);
                page.Controls.Add(new cChooseList(list, this));
                m_tabs.TabPages.Add(page);

                ListView view = page.Controls[0].Controls.OfType<ListView>().First();
                view.DoubleClick += (sender, e) => { if (view.SelectedItems.Count > 0) DialogResult = DialogResult.OK; };

                ListViewItem current = view.Items.Cast<ListViewItem>().FirstOrDefault(i => i.Text == currentValue);
                if (current != null && !found)
                {
                    found = true;
                    m_tabs.SelectedTab = page;
                    current.Selected = true;
                    current.EnsureVisible();
                }
            }

            Label label = new Label { Text = Globals.Text._T("Value") + ":", AutoSize = true, Dock = DockStyle.Left, Padding = new Padding(0, 6, 0, 0) };
            m_tbValue.Dock = DockStyle.Fill;
            m_tbValue.Text = currentValue;
            Panel value = new Panel { Dock = DockStyle.Bottom, Height = 28, Padding = new Padding(4) };
            value.Controls.Add(m_tbValue);
            value.Controls.Add(label);

            this.Controls.Add(m_tabs);
            this.Controls.Add(value);
            this.Controls.Add(form_MultiLineText.OkCancelPanel(this));
        }

        /// <summary>
        /// The value the dialog answers with: the last row clicked, or what was typed after it.
        /// </summary>
        public string SelectedName
        {
            get { return m_tbValue.Text.Trim(); }
        }

        public string TextValue
        {
            get { return m_tbValue.Text; }
            set { m_tbValue.Text = value; }
        }
    }
}
