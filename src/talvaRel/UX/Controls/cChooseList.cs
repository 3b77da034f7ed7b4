/*
 * Shows a list of dtoChooseItem values as a three-column details list: Name, Type and Source. Each
 * row keeps its item in Tag. A single or double click on a row records that item and pushes its
 * Name into the parent form's TextValue. Clicking a column header sorts the rows by that column's
 * text through ItemComparer. The Selected* properties read the recorded item and return an empty
 * string or null until a row has been clicked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using talvaRel.UX.Forms;
using talvaRel.BLL;
using Nevron.UI;
using Nevron.UI.WinForm.Docking;
using Nevron.UI.WinForm.Controls;
using Nevron.UI.WinForm.Shapes;

namespace talvaRel.UX.Controls
{
    public class cChooseList : UserControl
    {
        /// <summary>
        /// Form that receives the chosen item's Name through TextValue on every accepted click.
        /// </summary>
        talvaRel.UX.Forms.form_Choose m_parent;
        ColumnHeader columnHeader1;
        ColumnHeader columnHeader2;
        ColumnHeader columnHeader3;
        /// <summary>
        /// Last item picked by a click; it stays set until another row is clicked.
        /// </summary>
        dtoChooseItem m_selectedItem;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Created at field initialisation, so the constructor can configure it and add it to
        /// Controls.
        /// </summary>
        NListView m_listView = new NListView();

        public cChooseList(List<talvaRel.BLL.dtoChooseItem> chooseItems, form_Choose parent)
        {
            InitializeComponent();
            this.Dock = DockStyle.Fill;
            this.m_parent = parent;
          
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();

            this.columnHeader1.Text = "Name";
            this.columnHeader1.Width = 165;
            this.columnHeader2.Text = "Type";
            this.columnHeader2.Width = 165;
            this.columnHeader3.Text = "Source";
            this.columnHeader3.Width = 400;
            this.m_listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.m_listView.UseCompatibleStateImageBehavior = false;
            this.m_listView.View = System.Windows.Forms.View.Details;
            this.m_listView.Dock = DockStyle.Fill;
            Controls.Add(this.m_listView); 
            // Adding rows between BeginUpdate and EndUpdate batches the redraw instead of
            // repainting once per item.
            this.m_listView.BeginUpdate();
            this.m_listView.ShowItemToolTips = true;
            this.m_listView.SmallImageList = Globals.Images.Get(new[] {
                        "choose"
                    });

            this.m_listView.MultiSelect = false;
            this.m_listView.FullRowSelect = true;
            this.m_listView.Click += new System.EventHandler(this.m_listView_Click);
            
            // Sub-items are added in column order, so index 0 is Name, 1 is Type and 2 is Source;
            // ItemComparer.Column depends on this.
            foreach (dtoChooseItem item in chooseItems)
            {
                ListViewItem lvi = new ListViewItem(item.Name);
                lvi.SubItems.Add(item.Type);
                lvi.SubItems.Add(item.Source);

                lvi.ToolTipText = item.Tooltip;
                
                // Storing the dto in Tag lets the click handlers recover the item directly from
                // the selected row.
                lvi.Tag = item;

                this.m_listView.Items.Add(lvi);
            }
            this.m_listView.EndUpdate();
            this.m_listView.ColumnClick += new ColumnClickEventHandler(m_listView_ColumnClick);
            this.m_listView.DoubleClick += new System.EventHandler(this.M_listView_DoubleClick);
         }

        /// <summary>
        /// Does the same work as a single click, so a double click also leaves the row's item
        /// selected.
        /// </summary>
        private void M_listView_DoubleClick(object sender, System.EventArgs e)
        {
            // MultiSelect is false, so at most one row is selected and index 0 is the only
            // candidate; an empty selection is ignored.
            if (sender is NListView && this.m_listView.SelectedItems != null && this.m_listView.SelectedItems.Count > 0)
            {
                ListViewItem item = this.m_listView.SelectedItems[0];
                if (item.Tag != null && item.Tag is dtoChooseItem)
                {
                    this.m_selectedItem = item.Tag as dtoChooseItem;
                    this.m_parent.TextValue = (item.Tag as dtoChooseItem).Name;
                }
            }
        }
            private void m_listView_Click(object sender, System.EventArgs e)
            {
                if (sender is NListView && this.m_listView.SelectedItems != null && this.m_listView.SelectedItems.Count > 0)
                {
                    ListViewItem item = this.m_listView.SelectedItems[0];
                    if (item.Tag != null && item.Tag is dtoChooseItem)
                    {
                        this.m_selectedItem = item.Tag as dtoChooseItem;
                        this.m_parent.TextValue = (item.Tag as dtoChooseItem).Name;
                    }
                }
            }
            /// <summary>
            /// Returns "" when no row has been clicked yet.
            /// </summary>
            public string SelectedName
            {
                get
                {
                    if (this.m_selectedItem != null)
                    {
                        return this.m_selectedItem.Name;
                    }
                    return "";
                }
            }

            public string SelectedGuid
            {
                get
                {
                    if (this.m_selectedItem != null)
                    {
                        return this.m_selectedItem.Guid;
                    }
                    return "";
                }
            }
            /// <summary>
            /// Null until the first accepted click.
            /// </summary>
            public dtoChooseItem SelectedItem
            {
                get
                {
                    return this.m_selectedItem;
                }
            }
            /// <summary>
            /// The first header click installs a comparer. Later clicks only retarget its Column,
            /// and Sort reorders the rows. Order is always ascending: clicking Type (column 1)
            /// twice gives the same order both times.
            /// </summary>
            private void m_listView_ColumnClick(object sender, ColumnClickEventArgs e)
            {
                // Set the ListViewItemSorter property to a new ItemComparer 
                // object. Setting this property immediately sorts the 
                // ListView using the ItemComparer object.
                ItemComparer compare = this.m_listView.ListViewItemSorter as ItemComparer;
                if (compare == null)
                {
                    compare = new ItemComparer(e.Column);
                    this.m_listView.ListViewItemSorter = compare;
                }
                else
                {
                    compare.Column = e.Column;
                }
                this.m_listView.Sort();
            }

            protected override void Dispose(bool disposing)
            {
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }

            private void InitializeComponent()
            {
                this.SuspendLayout();
                this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.Name = "cChooseList";
                this.Size = new System.Drawing.Size(429, 383);
                this.ResumeLayout(false);
            }

            /// <summary>
            /// Orders ListViewItems by the text of one sub-item column. Column is the header index
            /// passed from ColumnClick.
            /// </summary>
            public class ItemComparer : System.Collections.IComparer
            {
                public int Column { get; set; }

                public ItemComparer(int colIndex)
                {
                    Column = colIndex;
                }

                public int Compare(object a, object b)
                {
                    ListViewItem ax = a as ListViewItem;
                    ListViewItem bx = b as ListViewItem;
                    // Uses the culture-sensitive String.Compare(string, string); SubItems[0] is
                    // the row's own text, the item Name.
                    return String.Compare(ax.SubItems[Column].Text, bx.SubItems[Column].Text);
                }
            }
    }
}
