/*
 * Creates the docked output controls of the main window and stores each in Globals.Forms so
 * Globals.Message can write to them. It also fills the toolbox navigation pane from configuration
 * tables. The task list and the output text box each get a context menu whose Copy, Clear and Save
 * To File items dispatch on their Tag string and call back into Globals.Message. BuildToolbox
 * reads the toolbox rows for the active culture and turns each into a navigation band: a tree with
 * a search box, a gallery of panel items, or an empty band, recorded in public static lists. Three
 * confirmation dialogs ask before closing, deleting or saving, and a global flag can skip the
 * first two.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

using Nevron.UI.WinForm.Docking;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Nevron.GraphicsCore;
using System.Xml.Serialization;
using System.IO;
using talvaRel.Model;
using talvaRel.Classes;
using talvaRel.UX.Controls;
using talvaRel.Classes.Tree;
using talvaRel.Events;

namespace talvaRel
{
    public static class FormFactory
    {
        #region CREATE USER FORM CONTROLS

        /// <summary>
        /// Gets a List Control to use for the Task List
        /// </summary>
        public static ListView GetTaskList()
        {
            // Each call replaces the stored list view, but Globals.Message reads it only once, on
            // first use, so this must run before any message is logged.
            Globals.Forms.TaskListListView = new ListView();
            Globals.Forms.TaskListListView.View = View.Details;
            Globals.Forms.TaskListListView.GridLines = true;
            Globals.Forms.TaskListListView.FullRowSelect = true;
            Globals.Forms.TaskListListView.Dock = DockStyle.Fill;

            // The first three columns line up with the message, type name and source that
            // Message.ShowWarningsAndErrors adds to each row.
            Globals.Forms.TaskListListView.Columns.Add(_T("Description"), 500, HorizontalAlignment.Center);
            Globals.Forms.TaskListListView.Columns.Add(_T("Type"), 100, HorizontalAlignment.Center);
            Globals.Forms.TaskListListView.Columns.Add(_T("Source"), 200, HorizontalAlignment.Center);
            Globals.Forms.TaskListListView.Columns.Add("", 100, HorizontalAlignment.Center);
            Globals.Forms.TaskListListView.Columns.Add("", 100, HorizontalAlignment.Left);
            // Double-click and a context menu from GetContextMenu are wired here, so every list
            // returned carries both.
            Globals.Forms.TaskListListView.MouseDoubleClick += new MouseEventHandler(TaskListListView_MouseDoubleClick);
            Globals.Forms.TaskListListView.ContextMenu = GetContextMenu();

            return Globals.Forms.TaskListListView;
        }

        private static void TaskListListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Only the first selected item counts, and item.Text is its description column, the
            // logged message itself.
            if(sender is ListView)
            {
                ListView lv = (sender as ListView);
                if( lv.SelectedItems.Count > 0)
                {
                    ListViewItem item = lv.SelectedItems[0];
                    NTaskDialog td = new NTaskDialog();
                        td.PreferredWidth = 400;
                        td.Title = "Errors and Warnings";
                        td.PredefinedButtons = TaskDialogButtons.OK;
                        td.DisplayPosition = TaskDialogDisplayPosition.CenterScreen;
                    // The message goes in as-is between bold tags in the dialog content.
                    td.Content.Text = "<b>" + item.Text + "</b>";
                    td.Show();
                }
            }
        }

        /// <summary>
        /// Gets a List Control to use for output window
        /// </summary>
        public static RichTextBox GetOutputWindow()
        {
            // Stored in Globals.Forms for Message, which appends every non-empty log line here.
            Globals.Forms.OutputOutputTextBox = new RichTextBox();
            Globals.Forms.OutputOutputTextBox.Dock = DockStyle.Fill;
            Globals.Forms.OutputOutputTextBox.Multiline = true;
            // Word wrap is off and both scroll bars are on, so long stack trace lines stay whole
            // and scroll sideways.
            Globals.Forms.OutputOutputTextBox.WordWrap = false;
            Globals.Forms.OutputOutputTextBox.ScrollBars = RichTextBoxScrollBars.Both;
            Globals.Forms.OutputOutputTextBox.ContextMenu = GetContextMenu();

            return Globals.Forms.OutputOutputTextBox;
        }

        private static ContextMenu GetContextMenu()
        {
            // Built fresh on each call, so the task list and the output box each own a separate
            // menu; the Tag strings, not the translated captions, decide what a click does.
            ContextMenu context = new ContextMenu();
            MenuItem m = new MenuItem(_T("Copy"));
            m.Tag = "copy";
            m.Click += new EventHandler(MenuItem_Click);
            context.MenuItems.Add(m);

            m = new MenuItem(_T("Clear"));
            m.Tag = "clear";
            m.Click += new EventHandler(MenuItem_Click);
            context.MenuItems.Add(m);

            m = new MenuItem(_T("Save To File"));
            m.Tag = "file";
            m.Click += new EventHandler(MenuItem_Click);
            context.MenuItems.Add(m);

            return context;
        }

        private static void MenuItem_Click(object sender, EventArgs e)
        {
            // One handler serves all three items; a sender that is not a MenuItem, or has no Tag,
            // is ignored.
            MenuItem m = sender as MenuItem;
            if( m != null && m.Tag != null )
            {
                if (m.Tag.ToString() == "copy")
                {
                    // Copy always reads the output text box selection, whichever control opened
                    // the menu. SetText refuses an empty text, so nothing selected copies nothing.
                    if (Globals.Forms.OutputOutputTextBox.SelectionLength > 0)
                        Clipboard.SetText(Globals.Forms.OutputOutputTextBox.SelectedText);
                }
                else if (m.Tag.ToString() == "clear")
                {
                    // Empties the task list, the output box and the status bar and resets the
                    // build counters, whichever control the menu came from.
                    Globals.Message.Clear();
                }
                else if (m.Tag.ToString() == "file")
                {
                    SaveFileDialog sf = new SaveFileDialog();
                    sf.Title = _T("Save Log");
                    string ext = "*.log";
                    // Produces " Log File (*.log)|*.log|All Files (*)|*.*", which is two filters.
                    // FilterIndex counts from 1, so the log filter is preselected.
                    string filterString = " Log File (" + ext + ")|" + ext;
                    filterString += "|";
                    filterString += "All Files (*)|*.*";
                    sf.Filter = filterString;
                    sf.FilterIndex = 1;
                    sf.RestoreDirectory = true;
                    if (sf.ShowDialog() == DialogResult.OK)
                    {
                        // Message writes the output text and then the task list descriptions to
                        // the chosen file.
                        Globals.Message.SaveToFile(sf.FileName);
                    }
                }
            }
        }

        /// <summary>
        /// Gets a List Control to use for diaplaying last message
        /// </summary>
        public static RichTextBox GetMessageWindow()
        {
            // An NRichTextBox held as a RichTextBox; unlike the output window it gets no context
            // menu.
            Globals.Forms.OutputMessageTextBox = new NRichTextBox();
            Globals.Forms.OutputMessageTextBox.Dock = DockStyle.Fill;
            Globals.Forms.OutputMessageTextBox.Multiline = true;
            Globals.Forms.OutputMessageTextBox.WordWrap = false;
            Globals.Forms.OutputMessageTextBox.ScrollBars = RichTextBoxScrollBars.Both;
            

            return Globals.Forms.OutputMessageTextBox;
        }

        /// <summary>
        /// Gets a List Control to use for diaplaying last help message
        /// </summary>
        public static RichTextBox GetHelpWindow()
        {
            // Same setup as the message window, kept in its own Globals.Forms slot.
            Globals.Forms.OutputHelpTextBox = new NRichTextBox();
            Globals.Forms.OutputHelpTextBox.Dock = DockStyle.Fill;
            Globals.Forms.OutputHelpTextBox.Multiline = true;
            Globals.Forms.OutputHelpTextBox.WordWrap = false;
            Globals.Forms.OutputHelpTextBox.ScrollBars = RichTextBoxScrollBars.Both;

            return Globals.Forms.OutputHelpTextBox;
        }

        static string _T(string text)
        {
            // Captions and column titles pass through here; the empty column titles and the menu
            // Tag values do not.
            return Globals.Text._T(text);
        }

        #endregion

        /// <summary>
        /// BuildToolbox only appends to these lists and never clears them.
        /// </summary>
        public static List <NNavigationPaneBand> ToolBoxBands = new List <NNavigationPaneBand>();
        public static List<NGalleryPanel> ToolBoxPanels = new List<NGalleryPanel>();
        /// <summary>
        /// Tree bands go to ToolBoxBands and ToolBoxTreeviews, panel bands to ToolBoxBands and
        /// ToolBoxPanels, and any other band only to ToolBoxUserControls.
        /// </summary>
        public static List<cTreeView> ToolBoxTreeviews = new List<cTreeView>();
        public static List<Control> ToolBoxUserControls = new List<Control>();

        public static NNavigationPane BuildToolbox()
        {
            // Bands are added to the pane already held in Globals.Forms, and that same object is
            // returned.
            NNavigationPane toolBox = Globals.Forms.ToolBoxNavigationPane;

            // Read once before the loop, so every "panel" row configures and fills this same
            // gallery instance.
            GalleryPanel galleryPanel = Globals.Forms.NewGalleryPanel;

            using(ConfigDAL<ToolBox> dal = new ConfigDAL<ToolBox>())
            {
                // Rows for the active culture, ascending by DisplayOrder. Rows with a negative
                // DisplayOrder are skipped below, which hides them without deleting them.
                var list = dal.Table.Where(i => i.Lang == Globals.Active.Culture).OrderBy(t => t.DisplayOrder);

                foreach (var item in list)
                {
                    NNavigationPaneBand band = null;

                    if (item.DisplayOrder >= 0)
                    {
                        if (item.Type == "treeview")
                        {
                            band = new NNavigationPaneBand();
                            band.Name = item.Name;
                            band.Image = Globals.Images.Get(Path.GetFileNameWithoutExtension(item.Image));
                            band.Text = item.Name;
                            band.TooltipText = item.Tooltip;
                            band.Tag = item.Tag;
                            ToolBoxBands.Add(band);

                            cTreeView tree = new cTreeView();
                            ToolBoxTreeviews.Add(tree);
                            // The tree, explorer bar and search box all carry the row's Tag, so
                            // they can be matched with their band later.
                            tree.Tag = item.Tag;       //used for filtering controls
                            tree.ImageList = Globals.Images.TreeviewImageList;
                            tree.AllowDrop = false;    // dragging within the tree is not supported
                            tree.Dock = DockStyle.Fill;
                            // Items are dragged out as copies; DragOver and MouseClick are handled
                            // in EventsTree.
                            tree.ItemDragDropMode = ItemDragDropMode.Copy;
                            tree.DragOver += EventsTree.tree_DragOver;
                            tree.MouseClick += EventsTree.tree_MouseClick;
                            band.Controls.Add(tree);

                            //  Add search box on top of treeview using a NExplorer Bar
                            NExplorerBar explorerBar = new NExplorerBar();
                            explorerBar.Tag = item.Tag;       //used for filtering controls
                            explorerBar.Dock = DockStyle.Fill;
                            band.Controls.Add(explorerBar);

                            // The explorer bar stacks two expanders, with the search box above and
                            // the tree below.
                            NExpander expanderShowSearch = new NExpander();
                            NExpander expanderShowTree = new NExpander();

                            // The search box gets the row Tag and a reference to the tree it works
                            // on.
                            cToolBoxSearch searchBox = new cToolBoxSearch(item.Tag);
                            searchBox.Dock = DockStyle.Fill;    
                            searchBox.Treeview = tree;
                            expanderShowSearch.Size = searchBox.Size;
                            expanderShowSearch.DrawBorder = false;
                            expanderShowSearch.Controls.Add(searchBox);

                            // A WinForms control has one parent, so adding the tree here takes it
                            // out of band.Controls, where it was first placed. The tree expander
                            // is then set to 450 pixels high.
                            expanderShowTree.Controls.Add(tree);
                            tree.Dock = System.Windows.Forms.DockStyle.Fill;
                            expanderShowTree.Size = new System.Drawing.Size(expanderShowTree.Size.Width, 450);
                            expanderShowTree.DrawBorder = false;

                            // Important - turn off this so expanderShowTree doesnt move when toggling between tree and search
                            band.AutoScroll = false;
                            band.VerticalScroll.Visible = false;
							expanderShowTree.AnimationEnd += EventsTree.tree_Expander_AnimationEnd;
                            explorerBar.Controls.Add(expanderShowSearch);
                            explorerBar.Controls.Add(expanderShowTree);

                            // Add existing Tree Items
                            string tvgroup = item.Tag.Replace("toolbox-","");
                            // The culture filter runs in the database query. The group filter,
                            // from the Tag without its "toolbox-" prefix ("toolbox-forms" gives
                            // "forms"), runs in memory after ToList.
                            using (ConfigDAL<talvaRel.Model.TreeView> dal2 = new ConfigDAL <talvaRel.Model.TreeView>())
                            {
                                var treeitems = dal2.Table.Where(i => i.Lang == Globals.Active.Culture).ToList();
                                var items = treeitems.Where(t => t.GroupName.Equals(tvgroup)).OrderBy(t => t.DisplayOrder);

                                if (items != null)
                                {
                                    foreach (var ti in items)
                                    {
                                        // MenuNames holds a colon-separated path, so
                                        // "Forms:Input:Text" becomes the three entries Forms,
                                        // Input and Text, handed to TreeUtil.GetParentNode along
                                        // with the tree.
                                        String[] menulist = ti.MenuNames.Split(':');
                                        var list2 = new System.Collections.ArrayList();
                                        foreach (string l in menulist)
                                        {
                                            list2.Add(l);
                                        }
                                       
                                        var parent = TreeUtil.GetParentNode(ti, list2, ref tree);
                                        parent.Tag = ti.GroupName;
                                        // The chained assignment gives the node and the whole band
                                        // the same image, so after the loop the band shows the
                                        // image of the last tree row.
                                        parent.Image = 
                                        band.Image = Globals.Images.Get(Path.GetFileNameWithoutExtension(ti.ImageName));
                                        parent.TooltipInfo.CaptionText = ti.ToolTip;
                                    }
                                }
                            }
                        }
                        else if (item.Type == "panel")
                        {
                            // These settings are applied again for every panel row, because the
                            // gallery is shared.
                            galleryPanel.SelectionMode = GalleryPanelSelectionMode.One;
                            galleryPanel.Tag = item.Tag;
                            band = new NNavigationPaneBand();
                            band.Name = item.Name;
                            band.Text = item.Name;
                            band.Tag = item.Tag;
                            // The band image must be an Icon resource named after the file without
                            // its extension; a missing resource or a resource of another type
                            // throws here.
                            band.Image = ((System.Drawing.Icon)Resources.Images.ResourceManager.GetObject(Path.GetFileNameWithoutExtension(item.Image))).ToBitmap();
                            galleryPanel.ItemLayout = GalleryPanelLayout.OneColumn;
                            // Suspend brackets the item loading; the matching Resume follows after
                            // the data loop.
                            galleryPanel.Suspend();
                            // For a 300-pixel-wide pane the gallery becomes 250 by 600.
                            int width = Globals.Forms.ToolBoxNavigationPane.Size.Width - 50;
                            int height = 600;
                            galleryPanel.Size = new Size(width, height);
                            ToolBoxPanels.Add(galleryPanel);
                            ToolBoxBands.Add(band);

                            using( ConfigDAL<talvaRel.Model.Panel> dal2 = new ConfigDAL<talvaRel.Model.Panel>())
                            {
                                // Culture is filtered in the query; the PanelType "toolbox" check
                                // and the ordering apply in memory.
                                var panels = dal2.Table.Where(i => i.Lang == Globals.Active.Culture).ToList()
                                                        .Where(p => p.PanelType.Equals("toolbox"))
                                                        .OrderBy(p => p.DisplayOrder);

                                NGalleryItem item2 = null;

                                // Add Panel Items
                                foreach (var p in panels)
                                {
                                    item2 = new NGalleryItem();
                                    item2.Label.Tag = p.Tag;
                                    item2.Label.Suspend();
                                    item2.Label.ImageSize = new NSize(32, 32);
                                    // Only names ending in ".jpg" (case-sensitive) load as a
                                    // Bitmap; every other image must be stored as an Icon and is
                                    // converted.
                                    if (p.Image.EndsWith(".jpg") == true)
                                    {
                                        item2.Label.Image = (Bitmap)Resources.Images.ResourceManager.GetObject(Path.GetFileNameWithoutExtension(p.Image));
                                    }
                                    else 
                                    {
                                        item2.Label.Image = ((System.Drawing.Icon)Resources.Images.ResourceManager.GetObject(Path.GetFileNameWithoutExtension(p.Image))).ToBitmap();
                                    }
                                    
                                    
                                    item2.Label.ContentAlign = ContentAlignment.MiddleCenter;
                                    item2.Label.TreatAsOneEntity = false;
                                    item2.Label.ImageAlign = ContentAlignment.MiddleLeft;
                                    item2.Label.TextAlign= ContentAlignment.MiddleLeft;
                                    item2.Label.Text = p.RichText;
                                    item2.Label.TooltipText = p.ToolTip;
                                    // Ends the label's suspension begun above before the item
                                    // joins the gallery.
                                    item2.Label.Resume(false);
                                    galleryPanel.Items.Add(item2);
                                }
                            }

                            galleryPanel.Resume();
                            band.Controls.Add(galleryPanel);
                        }
                        else
                        {
                            // The image is loaded and then cleared, so the resource must still
                            // exist even though the band shows none.
                            band = new NNavigationPaneBand();
                            band.Name = item.Name;
                            band.Image = ((System.Drawing.Icon)Resources.Images.ResourceManager.GetObject(Path.GetFileNameWithoutExtension(item.Image))).ToBitmap();
                            band.Image = null;        // to save space on left toolbar
                            band.Text = item.Name;
                            band.TooltipText = item.Tooltip;
                            band.Tag = item.Tag;
                            // Listed only in ToolBoxUserControls, not ToolBoxBands, and given no
                            // child controls.
                            ToolBoxUserControls.Add(band);
                        }

                        if( band != null )
                            toolBox.Controls.Add(band);
                    }
                }
            }

            toolBox.Dock = DockStyle.Fill;
            
            return toolBox;
        }


        
        
#region CONFIRM CLOSE WINDOW

        /// <summary>
        /// Holds the last answer from a close dialog that was shown; it stays unchanged when the
        /// flag skips the dialog.
        /// </summary>
        static DialogResult confirmClose;

        public static DialogResult ConfirmClose(string name)
        {
            // don't show message if user has turned this off
            if (Globals.Flags.ConfirmClose == false)
                return DialogResult.Yes;

            // The main form is disabled while the dialog is up and enabled again once Show
            // returns.
            Globals.Forms.MainForm.Enabled = false;
            string html = "<font face='Tahoma' color='black' size='10'>Are you sure you want to close <br><b>" + name + "</b>?</br></font>";

            NTaskDialog td = new NTaskDialog();
                td.PreferredWidth = 400;
                td.Title = "Close " + name;
                td.PredefinedButtons = TaskDialogButtons.Yes | TaskDialogButtons.No;
                td.DisplayPosition = TaskDialogDisplayPosition.CenterScreen;
            td.Content.Text = html;
            // Show returns the pressed button as an int, which is cast straight to DialogResult.
            int res = td.Show();
            confirmClose = (DialogResult)res;
            Globals.Forms.MainForm.Enabled = true;
            return (DialogResult)res;
        }

        #endregion

        #region CONFIRM DELETE FROM DATABASE

        /// <summary>
        /// Also gated by Flags.ConfirmClose. When skipped it returns OK, while the shown dialog
        /// offers only Yes and No, so callers have to accept both OK and Yes as consent.
        /// </summary>
        public static DialogResult ConfirmDelete(string name)
        {
            // don't show message if user has turned this off
            if (Globals.Flags.ConfirmClose == false)
                return DialogResult.OK;

            string html = "<font face='Tahoma' color='black' size='10'>Are you sure you want to permanently delete <br><b>" + name + "</b>?</br></font>";
            NTaskDialog td = new NTaskDialog();
                td.PreferredWidth = 400;
                td.Title = "Permanently Delete " + name + "?";
                td.PredefinedButtons = TaskDialogButtons.Yes | TaskDialogButtons.No;
                td.DisplayPosition = TaskDialogDisplayPosition.CenterScreen;
            td.Content.Text = html;
            return (DialogResult)td.Show();
        }
        #endregion

        #region CONFIRM SAVE FROM DATABASE

        /// <summary>
        /// Always asks, with no flag check, and titles the dialog "Close" followed by the name.
        /// </summary>
        public static DialogResult ConfirmSave(string name)
        {
            string html = "<font face='Tahoma' color='black' size='10'>Do you want to save <br><b>" + name + "</b>?</br></font>";
            NTaskDialog td = new NTaskDialog();
                td.PreferredWidth = 400;
                td.Title = "Close " + name;
                td.PredefinedButtons = TaskDialogButtons.Yes | TaskDialogButtons.No;
                td.DisplayPosition = TaskDialogDisplayPosition.CenterScreen;
            td.Content.Text = html;
            return (DialogResult)td.Show();
        }
        #endregion


    }
}
