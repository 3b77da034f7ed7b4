/*
 * Builds a tabbed editor for a function's input variables, with one tab and one list per parameter
 * category, and lets the user add, edit, delete, reorder and check inputs. The constructor lays
 * out the controls, and LoadPages then groups the given inputs by category and fills one NListView
 * per tab. Each row keeps its dtoVariable in Tag, so the button handlers change those objects
 * directly. Every handler first finds the list on the selected tab through GetActiveList, and add,
 * delete and move end by renumbering DisplayOrder to match the row positions in that list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Nevron.GraphicsCore;
using talvaRel.BLL;
using Nevron.UI.WinForm.Docking;

namespace talvaRel.UX.Controls
{
    public class cManagerInputEx : cChangeEventBase
    {
        /// <summary>
        /// One list per category, added in the same order as the tabs; GetActiveList finds the
        /// active one by matching its Tag to the selected tab's Tag.
        /// </summary>
        List<NListView> m_listviews = new List<NListView>();
        /// <summary>
        /// Distinct ParmCategory values ordered by each category's lowest DisplayOrder; it is also
        /// passed to the add and edit forms.
        /// </summary>
        public List<string> m_categories = new List<string>();
        private dtoManager m_manager;
        private dtoFunction m_system;
        /// <summary>
        /// The same list object the caller passed in, so inputs appended by the Add button are
        /// visible to the caller through Inputs.
        /// </summary>
        private List<dtoVariable> m_inputs;

        private System.ComponentModel.IContainer components = null;
        private NGrouper nGrouper1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private cButtonQ m_btnUp;
        private cButtonQ m_btnDown;
        private cButtonRound m_btnAdd;
        private cButtonRound m_btnEdit;
        private cButtonRound m_btnRemove;
        private NListView m_listview1;
        private NTabControl m_TabControl;

        public List<dtoVariable> Inputs
        {
            get { return m_inputs; }
        }
        /// <summary>
        /// InitializeComponent must run first because LoadPages writes to the controls it creates;
        /// the click handlers are attached only after the lists are filled.
        /// </summary>
        public cManagerInputEx(dtoFunction system, dtoManager manager, List<dtoVariable> inputs)
        {
            InitializeComponent();
            m_system = system;
            m_manager = manager;
            m_inputs = inputs;
            LoadPages(inputs);

            m_btnRemove.Enabled = false;

            this.m_btnAdd.Click += new System.EventHandler(this.m_btnAdd_Click);
            this.m_btnRemove.Click += new System.EventHandler(this.m_btnRemove_Click);
            this.m_btnUp.Click += new System.EventHandler(this.m_btnUp_Click);
            this.m_btnDown.Click += new System.EventHandler(this.m_btnDown_Click);
            this.m_btnEdit.Click += new System.EventHandler(this.m_btnEdit_Click);
        }

        /// <summary>
        /// After the static texts are set, each category gets a configured list, its rows and a
        /// tab, and the tab is added in category order so that ImageIndex lines up with the image
        /// list built from the same array.
        /// </summary>
        private void LoadPages(List<dtoVariable> inputs)
        {
            // Set all text
            nGrouper1.HeaderItem.Text = _T("Input Parameters");
            m_btnRemove.Text = _T("Delete");
            m_btnAdd.Text = _T("Add");
            m_btnEdit.Text = _T("Edit");
            m_btnDown.TooltipInfo.CaptionText = _T("Move Input Up");
            m_btnUp.TooltipInfo.CaptionText = _T("Move Input Down");
            m_btnAdd.TooltipInfo.CaptionText = _T("Add a new Input");
            m_btnRemove.TooltipInfo.CaptionText = _T("Remove an Input");
            m_btnEdit.TooltipInfo.CaptionText = _T("Edit an Input");

            // Load Page categories
            m_categories = inputs.OrderBy(i => i.DisplayOrder).Select(i => i.ParmCategory).Distinct().ToList();
            // an EA without inputs gets the "User" page, to add its first one on
            if (m_categories.Count == 0)
                m_categories.Add("");
            // The images are requested for the whole category array at once, and tab n later uses
            // image index n.
            m_TabControl.ImageList = Globals.Images.Get(m_categories.ToArray());

            int imageIndex = 0;
            foreach (string category in m_categories)
            {
                NListView listview = new NListView() { Tag = category };
                BuildListView(listview);

                // Rows inside a tab keep their DisplayOrder sequence; for example, inputs A(0,
                // "X"), B(1, "Y") and C(2, "X") give categories ["X", "Y"], with A and C on tab X
                // and B on tab Y.
                var list = inputs.Where(i => i.ParmCategory == category).OrderBy(i => i.DisplayOrder).ToList();
                LoadListView(list, listview);

                // The empty category is shown as the translated "User" caption, but its Tag stays
                // "", which is the value GetActiveList compares.
                var tabPage = new NTabPage
                {
                    Text = category == "" ? _T("User") : category,
                    Tag = category,
                    ImageIndex = imageIndex++,
                };
                tabPage.Controls.Add(listview);
                m_TabControl.Controls.Add(tabPage);
            }
        }

        /// <summary>
        /// Adds one row per input: the check column has empty text and holds bOnInputList, and
        /// sub-items 1 to 3 hold the data type, name and default value that the Edit button later
        /// rewrites by index.
        /// </summary>
        public void LoadListView(List<dtoVariable> inputs, NListView listView)
        {
            foreach (dtoVariable item in inputs)
            {
                ListViewItem lvItem = new ListViewItem(String.Empty, 0);
                lvItem.Checked = item.bOnInputList;
                lvItem.SubItems.Add(item.DataType.ToString());
                lvItem.SubItems.Add(item.Name);
                lvItem.SubItems.Add(item.DefaultValue);
                lvItem.ToolTipText = _T("Check the box to show this Input when starting the EA");
                lvItem.Tag = item;
                listView.Items.Add(lvItem);
            }
            // These states are reset on every call, so the last list loaded decides them; Remove
            // stays disabled until a click selects a row that is not read-only.
            m_btnEdit.Enabled = true;
            m_btnRemove.Enabled = false;
            m_btnUp.Enabled = true;
            m_btnDown.Enabled = true;
        }

        /// <summary>
        /// Sets up the four-column, single-select, checkbox view and registers the list in
        /// m_listviews, so a list only becomes reachable through GetActiveList after this call.
        /// </summary>
        private void BuildListView(NListView listview)
        {
            listview.View = View.Details;
            listview.CheckBoxes = true;
            listview.FullRowSelect = true;
            listview.MultiSelect = false;
            listview.AllowColumnReorder = false;
            listview.AlternateRows = true;
            listview.ShowItemToolTips = true;

            listview.Columns.Add(_T("Show"), 90, HorizontalAlignment.Left);
            listview.Columns.Add(_T("DataType"), 120, HorizontalAlignment.Left);
            listview.Columns.Add(_T("Name"), 150, HorizontalAlignment.Left);
            listview.Columns.Add(_T("Value"), 100, HorizontalAlignment.Left);

            listview.Dock = DockStyle.Fill;

            listview.ItemChecked += new ItemCheckedEventHandler(m_listview_ItemChecked);
            listview.Click += new EventHandler(m_listview_Click);

            m_listviews.Add(listview);
        }

        /// <summary>
        /// The click handler resolves the list from the selected tab and ignores sender.
        /// </summary>
        void m_listview_Click(object sender, EventArgs e)
        {
            NListView lv = GetActiveList();
            lv_click(lv);
        }
        /// <summary>
        /// Only enables or disables Remove from the first selected row's bReadOnly flag; a click
        /// that selects nothing leaves the button unchanged.
        /// </summary>
        void lv_click(NListView lv)
        {
            if (lv.SelectedItems != null && lv.SelectedItems.Count > 0)
            {
                ListViewItem lvItem = lv.SelectedItems[0];
                if (lvItem.Tag != null
                && lvItem.Tag is dtoVariable)
                {
                    dtoVariable variable = lvItem.Tag as dtoVariable;
                    m_btnRemove.Enabled = !variable.bReadOnly;
                }
            }
        }

        /// <summary>
        /// Writes the checkbox state back to the row's variable, so the "Show" column and
        /// bOnInputList stay in step.
        /// </summary>
        void m_listview_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            ListViewItem lvItem = e.Item;
            if (lvItem.Tag != null
            && lvItem.Tag is dtoVariable)
            {
                dtoVariable variable = lvItem.Tag as dtoVariable;
                if (lvItem.Checked)
                {
                    variable.bOnInputList = true;
                }
                else
                {
                    variable.bOnInputList = false;
                }
            }
        }

        /// <summary>
        /// Opens the variable form for the first selected row with the name box locked, and changes
        /// nothing when the form returns anything but OK.
        /// </summary>
        private void m_btnEdit_Click(object sender, EventArgs e)
        {
            var nlist = GetActiveList();
            ListView.SelectedListViewItemCollection selecteds = nlist.SelectedItems;
            
            if (selecteds.Count > 0)
            {
                ListViewItem lvItem = selecteds[0];
                if (lvItem.Tag != null
                && lvItem.Tag is dtoVariable)
                {
                    dtoVariable variable = lvItem.Tag as dtoVariable;
                    var frm = new Forms.form_VariableExtern(variable, m_categories);
                    frm.ShowChoose = false;
                    frm.NameTB.Enabled = false;
                    // For variables whose Author equals this literal, the data type cannot be
                    // changed in the form.
                    if (variable.Author == "dalsafen")
                    {
                        frm.DataTypeCB.Enabled = false;
                    }
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        variable.Name = frm.InputName;
                        variable.DataType = frm.DataType;
                        variable.DefaultValue = frm.InputValue;
                        // Value is reset to the new default, and the row shows Value, which at
                        // this point equals DefaultValue.
                        variable.Value = variable.DefaultValue;
                        lvItem.SubItems[1].Text = variable.DataType.ToString();
                        lvItem.SubItems[2].Text = variable.Name;
                        lvItem.SubItems[3].Text = variable.Value;
                    }
                    // The form is disposed whether or not the user confirmed.
                    frm.Dispose();
                }
            }
        }
        /// <summary>
        /// Read-only inputs get an OK-only notice and nothing changes; other inputs need a Yes in
        /// the confirmation before the row is removed and the variable is flagged with
        /// DeleteFromModel.
        /// </summary>
        private void m_btnRemove_Click(object sender, EventArgs e)
        {
            var nlist = GetActiveList();
            ListView.SelectedListViewItemCollection selecteds = nlist.SelectedItems;
            if (selecteds.Count > 0)
            {
                ListViewItem lvItem = selecteds[0];
                if (lvItem.Tag != null
                && lvItem.Tag is dtoVariable)
                {
                    var dto = lvItem.Tag as dtoVariable;
                    if (dto.bReadOnly)
                    {
                        var nameDel = dto.Name;
                        string text1 =
                              @"<font face='Tahoma' color='black' size='10'>" + _T("Sorry, the Input Parameter") + " <br>" +
                                   "<b>" + nameDel + "</b>" +
                                   _T(" is Read-only and can not be deleted.") +
                              "</br></font>";
                        NTaskDialog noDeleteDialog = new NTaskDialog();
                        noDeleteDialog.PreferredWidth = 400;
                        noDeleteDialog.Title = _T("Permanently Delete ") + nameDel + " ?";
                        noDeleteDialog.PredefinedButtons = Nevron.UI.WinForm.Controls.TaskDialogButtons.OK;
                        noDeleteDialog.DisplayPosition = Nevron.UI.WinForm.Controls.TaskDialogDisplayPosition.ScreenCenter;
                        noDeleteDialog.Content.Text = text1;
                        noDeleteDialog.Show();
                        // This early return skips the button refresh and the renumbering below,
                        // which is fine because the list has not changed.
                        return;
                    }
                    else
                    {
                        var nameDel = dto.Name;
                        string text =
                              @"<font face='Tahoma' color='black' size='10'>" + _T("Are you sure you want to permanently delete") + " <br>" +
                                   "<b>" + nameDel + "</b>?" +
                              "</br></font>";
                        NTaskDialog deleteDialog = new NTaskDialog();
                        deleteDialog.PreferredWidth = 400;
                        deleteDialog.Title = _T("Permanently Delete ") + nameDel + " ?";
                        deleteDialog.PredefinedButtons = Nevron.UI.WinForm.Controls.TaskDialogButtons.Yes | Nevron.UI.WinForm.Controls.TaskDialogButtons.No;
                        deleteDialog.DisplayPosition = Nevron.UI.WinForm.Controls.TaskDialogDisplayPosition.ScreenCenter;
                        deleteDialog.Content.Text = text;
                        // NTaskDialog.Show returns an int here, so the DialogResult is cast before
                        // the compare.
                        if ((int)DialogResult.Yes == deleteDialog.Show())
                        {
                            dto.DeleteFromModel = true;
                            // The variable stays in m_inputs and is only flagged; the row is
                            // removed from the view.
                            nlist.Items.Remove(lvItem);

                            if (nlist.SelectedIndices.Count != 1)
                            {
                                m_btnRemove.Enabled = false;
                            }
                        }
                    }
                }
            }
            // An empty list disables every action button; otherwise Edit and both move buttons are
            // enabled again, and Remove keeps its state.
            if (nlist.Items.Count > 0)
            {
                m_btnEdit.Enabled = true;
                m_btnUp.Enabled = true;
                m_btnDown.Enabled = true;
            }
            else
            {
                m_btnEdit.Enabled = false;
                m_btnRemove.Enabled = false;
                m_btnUp.Enabled = false;
                m_btnDown.Enabled = false;
            }
            // Renumbering closes the gap left by a removed row, so the remaining DisplayOrder
            // values are again 0 to n-1.
            setDisplayOrder(nlist);
        }

        /// <summary>
        /// Creates a new "extern" variable with a generated name and the owning function's
        /// SystemGuid, and appends it only if the form returns OK.
        /// </summary>
        private void m_btnAdd_Click(object sender, EventArgs e)
        {
            var nlist = GetActiveList();
            string newName = talvaRel.BLL.Utils.GetNextName("Input");
            dtoVariable input = new dtoVariable()
            {
                Name = newName,
                SystemGuid = m_system.SystemGuid,
            };
            input.VarType = "extern";
            var frm = new Forms.form_VariableExtern(input, m_categories);
            frm.ShowChoose = false;
            if (frm.ShowDialog() == DialogResult.OK)
            {
                input.Name = frm.InputName;
                input.DataType = frm.DataType;
                input.Value = frm.InputValue;
                input.DefaultValue = input.Value;
                // New inputs start on the input list, which matches the row's checked box.
                input.bOnInputList = true;

                ListViewItem lvItem = new ListViewItem(String.Empty, 0);
                lvItem.Checked = true;
                lvItem.SubItems.Add(input.DataType.ToString());
                lvItem.SubItems.Add(input.Name);
                lvItem.SubItems.Add(input.Value);
                lvItem.ToolTipText = _T("Check the box to show this Input when starting the EA");
                lvItem.Tag = input;
                // The row goes to the end of the active list, so the renumbering below gives it
                // DisplayOrder Count - 1.
                nlist.Items.Add(lvItem);
                m_inputs.Add(input);
            }
            frm.Dispose();

            if (nlist.Items.Count > 0)
            {
                m_btnEdit.Enabled = true;
                m_btnUp.Enabled = true;
                m_btnDown.Enabled = true;
            }
            else
            {
                m_btnEdit.Enabled = false;
                m_btnRemove.Enabled = false;
                m_btnUp.Enabled = false;
                m_btnDown.Enabled = false;
            }

            setDisplayOrder(nlist);
        }

        /// <summary>
        /// Swaps the selected row with the row above it; for example, with index 2 selected, the
        /// rows at 2 and 1 are removed, the selected row is inserted at 1 and the other at 2, and
        /// their DisplayOrder becomes 1 and 2.
        /// </summary>
        private void m_btnUp_Click(object sender, EventArgs e)
        {
            var nlist = GetActiveList();
            ListView.SelectedListViewItemCollection selecteds = nlist.SelectedItems;
            ListView.SelectedIndexCollection selectedIndices = nlist.SelectedIndices;
            if (selecteds.Count > 0 && selectedIndices.Count > 0)
            {
                int selectedIndex = selectedIndices[0];
                try
                {
                    // Row 0 cannot move up, so it is only selected again and the list gets focus.
                    if (selectedIndex >= 1)
                    {
                        ListViewItem thisItem = nlist.Items[selectedIndex];
                        ListViewItem prevItem = nlist.Items[selectedIndex - 1];
                        // Both rows are removed before either is inserted so that the indexes used
                        // by Insert refer to the list without them.
                        nlist.Items.Remove(thisItem);
                        nlist.Items.Remove(prevItem);
                        nlist.Items.Insert(selectedIndex - 1, thisItem);
                        nlist.Items.Insert(selectedIndex, prevItem);

                        if (thisItem.Tag != null
                        && thisItem.Tag is dtoVariable)
                        {
                            var dto = thisItem.Tag as dtoVariable;
                            dto.DisplayOrder = selectedIndex - 1;
                        }
                        if (prevItem.Tag != null
                        && prevItem.Tag is dtoVariable)
                        {
                            var dto = prevItem.Tag as dtoVariable;
                            dto.DisplayOrder = selectedIndex;
                        }

                        // With MultiSelect off, selecting the moved row also moves the highlight
                        // from its old position.
                        nlist.Items[selectedIndex - 1].Selected = true;
                        nlist.Items[selectedIndex].Selected = false;
                        nlist.Items[selectedIndex].EnsureVisible();
                        nlist.Focus();
                    }
                    else
                    {
                        nlist.Items[selectedIndex].Selected = true;
                        nlist.Focus();
                    }
                }
                catch (Exception ex)
                {
                    // Any exception during the swap is logged and the handler goes on to renumber.
                    Globals.Message.Log(ex);
                }
            }
            // Runs even when nothing moved, and sets every DisplayOrder from the current row
            // positions, which overrides the values set inside the swap.
            setDisplayOrder(nlist);
        }

        /// <summary>
        /// Mirror of the Up handler; for example, with index 1 selected in a list of 4 rows, the
        /// rows at 1 and 2 swap, and the last row (index 3) stays where it is.
        /// </summary>
        private void m_btnDown_Click(object sender, EventArgs e)
        {
            var nlist = GetActiveList();
            ListView.SelectedListViewItemCollection selecteds = nlist.SelectedItems;
            ListView.SelectedIndexCollection selectedIndices = nlist.SelectedIndices;
            if (selecteds.Count > 0 && selectedIndices.Count > 0)
            {
                int selectedIndex = selectedIndices[0];
                try
                {
                    // Only rows above the last one can move down.
                    if (selectedIndex < nlist.Items.Count - 1)
                    {
                        ListViewItem thisItem = nlist.Items[selectedIndex];
                        ListViewItem nextItem = nlist.Items[selectedIndex + 1];
                        nlist.Items.Remove(thisItem);
                        nlist.Items.Remove(nextItem);
                        nlist.Items.Insert(selectedIndex, nextItem);
                        nlist.Items.Insert(selectedIndex + 1, thisItem);

                        nlist.Items[selectedIndex + 1].Selected = true;
                        nlist.Items[selectedIndex].Selected = false;
                        nlist.Items[selectedIndex].EnsureVisible();

                        if (thisItem.Tag != null
                        && thisItem.Tag is dtoVariable)
                        {
                            var dto = thisItem.Tag as dtoVariable;
                            dto.DisplayOrder = selectedIndex + 1;
                        }
                        if (nextItem.Tag != null
                        && nextItem.Tag is dtoVariable)
                        {
                            var dto = nextItem.Tag as dtoVariable;
                            dto.DisplayOrder = selectedIndex;
                        }
                        nlist.Focus();
                    }
                    else
                    {
                        nlist.Items[selectedIndex].Selected = true;
                        nlist.Focus();
                    }
                }
                catch (Exception ex)
                {
                    Globals.Message.Log(ex);
                }
            }
            setDisplayOrder(nlist);
        }

        /// <summary>
        /// Numbers the tagged variables 0, 1, 2, … in on-screen order; rows without a dtoVariable
        /// tag are skipped and do not use up a number.
        /// </summary>
        private void setDisplayOrder(NListView lv)
        {
            int cnt = 0;
            foreach (ListViewItem item in lv.Items)
            {
                if (item.Tag != null
                && item.Tag is dtoVariable)
                {
                    var dto = item.Tag as dtoVariable;
                    dto.DisplayOrder = cnt++;
                }
            }
        }

        public bool Valid
        {
            get
            {
                return true;
            }
        }

        public void UpdateForm(string name)
        {
        }

        /// <summary>
        /// Every visible string is passed through the global translation lookup.
        /// </summary>
        private string _T(string text)
        {
            return Globals.Text._T(text);
        }


        public override bool AnyChanges()
        {
            bool rc = false;
            return rc;
        }

        public override void SetLastValues()
        {
        }

        /// <summary>
        /// Each tab and its list get their Tag from the same category string, so the lookup finds
        /// that tab's list; FirstOrDefault returns null if no list has that Tag.
        /// </summary>
        private NListView GetActiveList()
        {
            if (m_TabControl.SelectedTab != null)
            {
                return m_listviews.Where(lv => lv.Tag.ToString() == m_TabControl.SelectedTab.Tag.ToString()).FirstOrDefault();
            }
            // When no tab is selected, this falls back to the first category's list.
            // At least one category must exist or the index throws.
            return m_listviews[0];
        }

        private void m_TabControl_SelectedTabChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The child controls are released through components and the base class's dispose chain.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays the controls out in a 5-by-8 percentage table, with the tab control in column 2
        /// from row 1 across 6 rows, the move buttons in column 1 and the add, edit and remove
        /// buttons in column 3; the texts set here are replaced later by LoadPages.
        /// </summary>
        private void InitializeComponent()
        {
            this.nGrouper1 = new NGrouper();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_btnDown = new cButtonQ();
            this.m_btnUp = new cButtonQ();
            this.m_btnRemove = new cButtonRound();
            this.m_btnEdit = new cButtonRound();
            this.m_btnAdd = new cButtonRound();
            this.m_listview1 = new NListView();
            this.m_TabControl = new NTabControl();
            ((System.ComponentModel.ISupportInitialize)(this.nGrouper1)).BeginInit();
            this.nGrouper1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_btnDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_btnUp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_btnRemove)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_btnEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_btnAdd)).BeginInit();
            this.SuspendLayout();
            // 
            // nGrouper1
            // 
            this.nGrouper1.Controls.Add(this.tableLayoutPanel1);
            this.nGrouper1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nGrouper1.FooterItem.ContentAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.nGrouper1.FooterItem.Text = "";
            this.nGrouper1.HeaderItem.ContentAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.nGrouper1.HeaderItem.Style.FontInfo = new NThemeFontInfo("Tahoma", 10F, FontStyleEx.Bold);
            this.nGrouper1.HeaderItem.Text = "Input Parameters";
            this.nGrouper1.HeaderStrokeInfo.Rounding = 5;
            this.nGrouper1.Location = new System.Drawing.Point(0, 0);
            this.nGrouper1.Name = "nGrouper1";
            this.nGrouper1.Size = new System.Drawing.Size(623, 432);
            this.nGrouper1.StrokeInfo.Rounding = 5;
            this.nGrouper1.TabIndex = 0;
            this.nGrouper1.Text = "nGrouper1";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 2.5F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 70F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 2.5F));
            this.tableLayoutPanel1.Controls.Add(this.m_btnDown, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.m_btnUp, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.m_btnRemove, 3, 5);
            this.tableLayoutPanel1.Controls.Add(this.m_btnEdit, 3, 4);
            this.tableLayoutPanel1.Controls.Add(this.m_btnAdd, 3, 3);
            this.tableLayoutPanel1.Controls.Add(this.m_listview1, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.m_TabControl, 2, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 27);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 8;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 5F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 2F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 5F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 14F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 49F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 5F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(612, 397);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // m_btnDown
            // 
            this.m_btnDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnDown.BackColor = System.Drawing.SystemColors.ControlLight;
            this.m_btnDown.FillInfo.FillStyle = Nevron.UI.WinForm.Controls.FillStyle.Gradient;
            this.m_btnDown.FillInfo.Gradient2 = System.Drawing.Color.AliceBlue;
            this.m_btnDown.FillInfo.GradientStyle = Nevron.UI.WinForm.Controls.GradientStyle.DiagonalUp;
            this.m_btnDown.Item.Style.FontInfo = new NThemeFontInfo("Tahoma", 10F, FontStyleEx.Bold);
            this.m_btnDown.Item.TextOrientation = Nevron.UI.TextOrientation.VerticalLeft;
            this.m_btnDown.Location = new System.Drawing.Point(48, 181);
            this.m_btnDown.Name = "m_btnDown";
            this.m_btnDown.Size = new System.Drawing.Size(40, 40);
            this.m_btnDown.StrokeInfo.Rounding = 30;
            this.m_btnDown.TabIndex = 1;
            this.m_btnDown.Text = " <";
            // 
            // m_btnUp
            // 
            this.m_btnUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnUp.BackColor = System.Drawing.SystemColors.ControlLight;
            this.m_btnUp.FillInfo.FillStyle = Nevron.UI.WinForm.Controls.FillStyle.Gradient;
            this.m_btnUp.FillInfo.Gradient2 = System.Drawing.Color.AliceBlue;
            this.m_btnUp.FillInfo.GradientStyle = Nevron.UI.WinForm.Controls.GradientStyle.DiagonalUp;
            this.m_btnUp.Item.Style.FontInfo = new NThemeFontInfo("Tahoma", 10F, FontStyleEx.Bold);
            this.m_btnUp.Item.TextOrientation = Nevron.UI.TextOrientation.VerticalLeft;
            this.m_btnUp.Location = new System.Drawing.Point(48, 135);
            this.m_btnUp.Name = "m_btnUp";
            this.m_btnUp.Size = new System.Drawing.Size(40, 40);
            this.m_btnUp.StrokeInfo.Rounding = 30;
            this.m_btnUp.TabIndex = 0;
            this.m_btnUp.Text = " >";
            // 
            // m_btnRemove
            // 
            this.m_btnRemove.FillInfo.FillStyle = Nevron.UI.WinForm.Controls.FillStyle.Gradient;
            this.m_btnRemove.FillInfo.Gradient2 = System.Drawing.Color.AliceBlue;
            this.m_btnRemove.FillInfo.GradientStyle = Nevron.UI.WinForm.Controls.GradientStyle.DiagonalUp;
            this.m_btnRemove.Item.ContentAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_btnRemove.Location = new System.Drawing.Point(522, 126);
            this.m_btnRemove.Name = "m_btnRemove";
            this.m_btnRemove.Size = new System.Drawing.Size(60, 30);
            this.m_btnRemove.StrokeInfo.Rounding = 2;
            this.m_btnRemove.TabIndex = 4;
            this.m_btnRemove.Text = " Remove";
            // 
            // m_btnEdit
            // 
            this.m_btnEdit.FillInfo.FillStyle = Nevron.UI.WinForm.Controls.FillStyle.Gradient;
            this.m_btnEdit.FillInfo.Gradient2 = System.Drawing.Color.AliceBlue;
            this.m_btnEdit.FillInfo.GradientStyle = Nevron.UI.WinForm.Controls.GradientStyle.DiagonalUp;
            this.m_btnEdit.Item.ContentAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_btnEdit.Location = new System.Drawing.Point(522, 87);
            this.m_btnEdit.Name = "m_btnEdit";
            this.m_btnEdit.Size = new System.Drawing.Size(60, 30);
            this.m_btnEdit.StrokeInfo.Rounding = 2;
            this.m_btnEdit.TabIndex = 3;
            this.m_btnEdit.Text = " Edit ...";
            // 
            // m_btnAdd
            // 
            this.m_btnAdd.FillInfo.FillStyle = Nevron.UI.WinForm.Controls.FillStyle.Gradient;
            this.m_btnAdd.FillInfo.Gradient2 = System.Drawing.Color.AliceBlue;
            this.m_btnAdd.FillInfo.GradientStyle = Nevron.UI.WinForm.Controls.GradientStyle.DiagonalUp;
            this.m_btnAdd.Item.ContentAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_btnAdd.Location = new System.Drawing.Point(522, 48);
            this.m_btnAdd.Name = "m_btnAdd";
            this.m_btnAdd.Size = new System.Drawing.Size(60, 30);
            this.m_btnAdd.StrokeInfo.Rounding = 2;
            this.m_btnAdd.TabIndex = 2;
            this.m_btnAdd.Text = " Add ...";
            // 
            // m_listview1
            // 
            this.m_listview1.AlternateRowColorBackColor = System.Drawing.Color.Empty;
            this.m_listview1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            this.m_listview1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_listview1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.m_listview1.Location = new System.Drawing.Point(18, 48);
            this.m_listview1.Name = "m_listview1";
            this.m_listview1.Size = new System.Drawing.Size(70, 10);
            this.m_listview1.TabIndex = 5;
            this.m_listview1.UseCompatibleStateImageBehavior = false;
            this.m_listview1.Visible = false;
            // 
            // m_TabControl
            // 
            this.m_TabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TabControl.Location = new System.Drawing.Point(94, 22);
            this.m_TabControl.Name = "m_TabControl";
            this.m_TabControl.Padding = new System.Windows.Forms.Padding(4, 24, 4, 4);
            this.tableLayoutPanel1.SetRowSpan(this.m_TabControl, 6);
            this.m_TabControl.Selectable = true;
            this.m_TabControl.SelectedIndex = -1;
            this.m_TabControl.Size = new System.Drawing.Size(422, 347);
            this.m_TabControl.TabIndex = 6;
            // 
            // cManagerInputEx
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.nGrouper1);
            this.Name = "cManagerInputEx";
            this.Size = new System.Drawing.Size(623, 432);
            ((System.ComponentModel.ISupportInitialize)(this.nGrouper1)).EndInit();
            this.nGrouper1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_btnDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_btnUp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_btnRemove)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_btnEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_btnAdd)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
