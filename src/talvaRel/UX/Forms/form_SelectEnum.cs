using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Nevron.UI.WinForm.Controls;

using talvaRel.BLL;

namespace talvaRel.UX.Forms
{
    /// <summary>
    /// Picks the enumeration list a parameter takes its values from, or makes a user list. A
    /// user list, or a name that no list has yet, can be edited one value per line; the other
    /// lists are shown read-only.
    /// </summary>
    public class form_SelectEnum : NForm
    {
        private Dictionary<string, List<dtoChooseItem>> m_lists;
        private ListBox m_lbLists = new ListBox();
        private TextBox m_tbName = new TextBox();
        private TextBox m_tbValues = new TextBox();
        private Label m_lblType = new Label();
        private Button m_btnOk;

        public form_SelectEnum(string enumName, IListBuilder listBuilder)
        {
            this.Text = Globals.Text._T("Select List");
            this.Icon = Globals.Images.GetIcon("enum");
            this.Size = new Size(560, 420);
            this.StartPosition = FormStartPosition.CenterScreen;

            // Lists saved earlier in this session are included. A list's values keep their first
            // occurrence in display order.
            m_lists = listBuilder.GetAllEnumerations(true).Where(i => i.ListName != null)
                .GroupBy(i => i.ListName)
                .ToDictionary(g => g.Key, g => g.OrderBy(i => i.DisplayOrder).GroupBy(i => i.Name).Select(v => v.First()).ToList());

            m_lbLists.Dock = DockStyle.Left;
            m_lbLists.Width = 200;
            m_lbLists.Sorted = true;
            m_lbLists.Items.AddRange(m_lists.Keys.Cast<object>().ToArray());
            m_lbLists.SelectedIndexChanged += (sender, e) => { if (m_lbLists.SelectedItem != null) m_tbName.Text = m_lbLists.SelectedItem.ToString(); };

            m_tbValues.Multiline = true;
            m_tbValues.AcceptsReturn = true;
            m_tbValues.ScrollBars = ScrollBars.Vertical;
            m_tbValues.Dock = DockStyle.Fill;

            m_lblType.Dock = DockStyle.Bottom;
            m_lblType.Height = 20;

            Label lblName = new Label { Text = Globals.Text._T("List") + ":", AutoSize = true, Dock = DockStyle.Left, Padding = new Padding(0, 4, 0, 0) };
            m_tbName.Dock = DockStyle.Fill;
            Panel name = new Panel { Dock = DockStyle.Top, Height = 26, Padding = new Padding(2) };
            name.Controls.Add(m_tbName);
            name.Controls.Add(lblName);

            Panel right = new Panel { Dock = DockStyle.Fill, Padding = new Padding(6, 0, 0, 0) };
            right.Controls.Add(m_tbValues);
            right.Controls.Add(m_lblType);
            right.Controls.Add(name);

            this.Controls.Add(right);
            this.Controls.Add(m_lbLists);
            FlowLayoutPanel buttons = form_MultiLineText.OkCancelPanel(this);
            m_btnOk = (Button)this.AcceptButton;
            // Enter starts a new line in the value box, so OK is reached by its button only.
            this.AcceptButton = null;
            this.Controls.Add(buttons);

            m_tbName.TextChanged += Name_TextChanged;
            m_tbName.Text = enumName ?? "";
            Name_TextChanged(null, null);
        }

        /// <summary>
        /// An existing name shows that list; a new name keeps the values typed so far, so a list
        /// can be copied under a new name.
        /// </summary>
        private void Name_TextChanged(object sender, EventArgs e)
        {
            List<dtoChooseItem> list;
            if (m_lists.TryGetValue(EnumName, out list))
            {
                string type = list.Select(i => i.Source).FirstOrDefault() ?? "";
                m_tbValues.Lines = list.Select(i => i.Name).ToArray();
                m_tbValues.ReadOnly = type.ToLower() != "user";
                m_lblType.Text = m_tbValues.ReadOnly ? Globals.Text._T("This list is read-only") : Globals.Text._T("User list: one value per line");
                m_lbLists.SelectedItem = EnumName;
            }
            else
            {
                m_tbValues.ReadOnly = false;
                m_lblType.Text = Globals.Text._T("New list: one value per line");
                m_lbLists.ClearSelected();
            }
            m_btnOk.Enabled = EnumName.Length > 0;
        }

        public string EnumName
        {
            get { return m_tbName.Text.Trim(); }
        }

        /// <summary>
        /// The values of an editable list, ready for IListBuilder.Save; null for a read-only list
        /// or when no value was entered.
        /// </summary>
        public List<dtoChooseItem> NewList
        {
            get
            {
                if (m_tbValues.ReadOnly)
                    return null;
                var values = m_tbValues.Lines.Select(l => l.Trim()).Where(l => l.Length > 0).Distinct().ToList();
                if (values.Count == 0)
                    return null;
                return values.Select((v, i) => new dtoChooseItem
                {
                    ListName = EnumName,
                    Name = v,
                    UserValue = v,
                    Type = "user",
                    Source = "user",
                    DisplayOrder = i + 1
                }).ToList();
            }
        }
    }
}
