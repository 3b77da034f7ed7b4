/*
 * Builds the shell's dockable WinForms and Nevron surfaces: the task list, the output, message and
 * help text boxes, the toolbox navigation pane, and Yes/No confirmation dialogs. Each Get method
 * creates a new control, stores it in a Globals.Forms slot and returns it, so a later call
 * replaces the stored reference. The task list and the output window each get a context menu from
 * one builder, whose Click handler dispatches on the menu item's Tag string and whose copy action
 * always reads Globals.Forms.OutputOutputTextBox, whichever control owns the menu. BuildToolbox
 * reads toolbox groups, tree views and panels for the active culture from the platform service and
 * fills the pane held in Globals.Forms, recording what it creates in public static lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Drawing;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Serialization;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using Nevron.GraphicsCore;
using Nevron.Collections;
using Nevron.Presentation;
using Nevron.Presentation.Diagram;
using Nevron.System;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Nevron.UI.WinForm.Docking;

using UxDto;

using Shell.UX.Controls;

using PanelDto = UxDto.uxDtoPanel;
using TView = UxDto.uxDtoTreeView;
using TViewGroup = UxDto.uxDtoToolBox;
using DControl = UxDto.uxDtoControl;
using DMenu = UxDto.uxDtoMenu;
using Shell.Classes.Tree;

namespace Shell
{
    /// <summary>
    /// Stateless apart from the static collections and the last close answer, so every member is
    /// reachable without an instance.
    /// </summary>
    public static class FormFactory
    {
        /// <summary>
        /// Task viewer is a list viewer for errors and warnings
        /// </summary>
        /// <returns>Form ready for docking</returns>
        public static ListView GetTaskList()
        {
            // A fresh ListView is created on each call and overwrites the previous global
            // reference.
            Globals.Forms.TaskListListView = new ListView();
            Globals.Forms.TaskListListView.View = View.Details;
            Globals.Forms.TaskListListView.GridLines = true;
            Globals.Forms.TaskListListView.FullRowSelect = true;
            Globals.Forms.TaskListListView.Dock = DockStyle.Fill;
            // Headers pass through _T for translation; the last two columns have empty headers and
            // are not translated.
            Globals.Forms.TaskListListView.Columns.Add(_T("Description"), 500, HorizontalAlignment.Center);
            Globals.Forms.TaskListListView.Columns.Add(_T("Status"), 100, HorizontalAlignment.Center);
            Globals.Forms.TaskListListView.Columns.Add(_T("Source"), 200, HorizontalAlignment.Center);
            Globals.Forms.TaskListListView.Columns.Add("", 100, HorizontalAlignment.Center);
            Globals.Forms.TaskListListView.Columns.Add("", 100, HorizontalAlignment.Left);

            // Double-clicking a row opens a task dialog showing that row's text.
            Globals.Forms.TaskListListView.MouseDoubleClick += new MouseEventHandler(TaskListListView_MouseDoubleClick);

            // Each call builds its own ContextMenu instance, so the task list and output window do
            // not share menu objects.
            Globals.Forms.TaskListListView.ContextMenu = GetContextMenu();

            return Globals.Forms.TaskListListView;
        }

        private static void TaskListListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Only the first selected item is shown; with no selection the handler does nothing.
            if (sender is ListView)
            {
                ListView l = sender as ListView;

                if (l.SelectedItems.Count > 0)
                {
                    ListViewItem item = l.SelectedItems[0];

                    NTaskDialog dlg = new NTaskDialog();
                    dlg.PreferredWidth = 400;
                    dlg.Title = "Errors and Warnings";
                    dlg.PredefinedButtons = TaskDialogButtons.OK;
                    dlg.DisplayPosition = TaskDialogDisplayPosition.ScreenCenter;
                    // item.Text is the first column (Description), wrapped in bold markup for the
                    // Nevron task dialog.
                    dlg.Content.Text = "<b>" + item.Text + "</b>";
                    dlg.Show();
                }
            }
        }

        /// <summary>
        /// Output window is a window for recording all actions
        /// </summary>
        /// <returns>Form ready for docking</returns>
        public static RichTextBox GetOutputWindow()
        {
            // Same pattern as the task list: a new control replaces
            // Globals.Forms.OutputOutputTextBox, which the context menu's copy action later reads.
            Globals.Forms.OutputOutputTextBox = new RichTextBox();
            Globals.Forms.OutputOutputTextBox.Dock = DockStyle.Fill;
            Globals.Forms.OutputOutputTextBox.Multiline = true;
            Globals.Forms.OutputOutputTextBox.WordWrap = false;
            // WordWrap is off, so long lines need the horizontal scroll bar enabled here.
            Globals.Forms.OutputOutputTextBox.ScrollBars = RichTextBoxScrollBars.Both;
            Globals.Forms.OutputOutputTextBox.ContextMenu = GetContextMenu();

            return Globals.Forms.OutputOutputTextBox;
        }

        private static ContextMenu GetContextMenu()
        {
            // The Tag strings "copy", "clear" and "file" are the exact keys MenuItem_Click
            // compares against; renaming one requires changing both places.
            ContextMenu contextMenu = new ContextMenu();
            MenuItem menuItem = new MenuItem(_T("Copy"));
            menuItem.Tag = "copy";
            menuItem.Click += new EventHandler(MenuItem_Click);
            contextMenu.MenuItems.Add(menuItem);

            menuItem = new MenuItem(_T("Clear"));
            menuItem.Tag = "clear";
            menuItem.Click += new EventHandler(MenuItem_Click);
            contextMenu.MenuItems.Add(menuItem);

            menuItem = new MenuItem(_T("Save To File"));
            menuItem.Tag = "file";
            menuItem.Click += new EventHandler(MenuItem_Click);
            contextMenu.MenuItems.Add(menuItem);

            return contextMenu;
        }

        /// <summary>
        /// Dispatches on the clicked item's Tag; a null sender, a null Tag or an unknown Tag string
        /// does nothing.
        /// </summary>
        private static void MenuItem_Click(object sender, EventArgs e)
        {
            // Every exception is swallowed, so a failed copy or save leaves no trace; for example
            // Clipboard.SetText throws on an empty string, which happens when copy is chosen with
            // nothing selected.
            try
            {
                MenuItem item = sender as MenuItem;

                if (item != null && item.Tag != null)
                {
                    // Copy takes the selection of the output text box even when the menu was
                    // opened on the task list.
                    if (item.Tag.ToString() == "copy")
                        Clipboard.SetText(Globals.Forms.OutputOutputTextBox.SelectedText);
                    else if (item.Tag.ToString() == "clear")
                        Globals.Message.Clear();
                    else if (item.Tag.ToString() == "file")
                    {
                        SaveFileDialog dlg = new SaveFileDialog();
                        dlg.Title = _T("Save Log");
                        string _mask = "*.log";
                        // With _mask "*.log" the filter becomes " Log File (*.log)|*.log|All Files
                        // (*)|*.*", two entries of display text and pattern.
                        string _filter = " Log File (" + _mask + ")|" + _mask;
                        _filter += "|";
                        _filter += "All Files (*)|*.*";
                        dlg.Filter = _filter;
                        // FilterIndex is one-based, so 1 selects the log file entry.
                        dlg.FilterIndex = 1;
                        // RestoreDirectory puts the process current directory back after the
                        // dialog closes.
                        dlg.RestoreDirectory = true;

                        if (dlg.ShowDialog() == DialogResult.OK)
                        {
                            // Writing is delegated to Globals.Message, the same object that the
                            // clear action empties.
                            Globals.Message.SaveToFile(dlg.FileName);
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Output Message Box
        /// </summary>
        /// <returns></returns>
        public static RichTextBox GetMessageWindow()
        {
            // An NRichTextBox is stored where a RichTextBox is expected; unlike the output window
            // it gets no context menu.
            Globals.Forms.OutputMessageTextBox = new NRichTextBox();
            Globals.Forms.OutputMessageTextBox.Dock = DockStyle.Fill;
            Globals.Forms.OutputMessageTextBox.Multiline = true;
            Globals.Forms.OutputMessageTextBox.WordWrap = false;
            Globals.Forms.OutputMessageTextBox.ScrollBars = RichTextBoxScrollBars.Both;

            return Globals.Forms.OutputMessageTextBox;
        }

        /// <summary>
        /// Output Help Window
        /// </summary>
        /// <returns></returns>
        public static RichTextBox GetHelpWindow()
        {
            // Built exactly like the message window, but stored in the help slot.
            Globals.Forms.OutputHelpTextBox = new NRichTextBox();
            Globals.Forms.OutputHelpTextBox.Dock = DockStyle.Fill;
            Globals.Forms.OutputHelpTextBox.Multiline = true;
            Globals.Forms.OutputHelpTextBox.WordWrap = false;
            Globals.Forms.OutputHelpTextBox.ScrollBars = RichTextBoxScrollBars.Both;

            return Globals.Forms.OutputHelpTextBox;
        }

        /// <summary>
        /// Shared translation helper; all localised labels in this class go through Globals.Text.
        /// </summary>
        private static string _T(string text)
        {
            return Globals.Text._T(text);
        }

        /// <summary>
        /// Returns a toolbox
        /// </summary>
        /// <returns>Form that is a toolbox</returns>
        public static NNavigationPane BuildToolbox()
        {
            // The pane and gallery panel are taken from Globals.Forms, not created here, so
            // calling this twice adds a second set of bands to the same pane.
            NNavigationPane panel = Globals.Forms.ToolBoxNavigationPane;
            GalleryPanel galleryPanel = Globals.Forms.NewGalleryPanel;

            // Groups are for the active culture, sorted by ascending DisplayOrder, which fixes the
            // band order in the pane.
            List<TViewGroup> toolboxItems = Globals.Active.PlatformService.GetToolBox(Globals.Active.Culture)
                .OrderBy(t => t.DisplayOrder)
                .ToList();

            NNavigationPaneBand band;

            foreach (TViewGroup item in toolboxItems)
            {
                // Reset per group so a band from the previous iteration is never added twice.
                band = null;

                // A negative DisplayOrder hides a group entirely; zero and above are shown.
                if (item.DisplayOrder < 0)
                {
                    continue;
                }

                // Group Type selects one of three layouts: "treeview", "panel", or any other
                // string.
                if (item.Type == "treeview")
                {
                    band = new NNavigationPaneBand();
                    band.Name = item.Name;
                    // Images are looked up by file name without extension, e.g. "folder.png"
                    // becomes key "folder".
                    band.Image = Globals.Images.Get(Path.GetFileNameWithoutExtension(item.Image));
                    band.Text = item.Name;
                    band.TooltipText = item.Tooltip;
                    band.Tag = item.Tag;
                    ToolBoxBands.Add(band);

                    // The tree is first added to the band, but adding it to the explorer expander
                    // further down re-parents it, so it ends up inside the explorer bar.
                    cTreeView tree = new cTreeView();
                    ToolBoxTreeviews.Add(tree);

                    tree.Tag = item.Tag;
                    tree.ImageList = Globals.Images.TreeviewImageList;
                    tree.AllowDrop = false;
                    tree.Dock = DockStyle.Fill;
                    tree.ItemDragDropMode = ItemDragDropMode.All;
                    tree.DragOver += Shell.Events.EventsTree.tree_DragOver;
                    tree.MouseClick += Shell.Events.EventsTree.tree_MouseClick;

                    band.Controls.Add(tree);

                    // The explorer bar stacks two expanders: the search box first, then the tree.
                    NExplorerBar bar = new NExplorerBar();
                    bar.Tag = item.Tag;
                    bar.Dock = DockStyle.Fill;

                    band.Controls.Add(bar);

                    NExpander expander = new NExpander();
                    NExpander explorer = new NExpander();
                    // The search control is bound to this band's tree through its Treeview
                    // property.
                    cToolBoxSearch search = new cToolBoxSearch(item.Tag);
                    search.Dock = DockStyle.Fill;
                    search.Treeview = tree;
                    expander.Size = search.Size;
                    expander.DrawBorder = false;
                    expander.Controls.Add(search);
                    explorer.Controls.Add(tree);
                    tree.Dock = DockStyle.Fill;
                    // The tree expander keeps its width but gets a fixed height of 450.
                    explorer.Size = new Size(explorer.Size.Width, 450);
                    explorer.DrawBorder = false;
                    band.AutoScroll = false;
                    band.VerticalScroll.Visible = false;
                    explorer.AnimationEnd += Events.EventsTree.tree_Expander_AnimationEnd;

                    bar.Controls.Add(expander);
                    bar.Controls.Add(explorer);

                    // The group name is the Tag without its prefix, e.g. "toolbox-forms" becomes
                    // "forms"; Replace removes every occurrence, not only a leading one.
                    string tvgroup = item.Tag.Replace("toolbox-", "");
                    // Tree views are filtered by culture, then by matching group name, then sorted
                    // by DisplayOrder.
                    List<TView> Treeviews = Globals.Active.PlatformService.GetTreeViews().Where(i => i.Lang == Globals.Active.Culture).ToList();
                    Treeviews = Treeviews.Where(t => t.GroupName.Equals(tvgroup)).OrderBy(t => t.DisplayOrder).ToList();

                    if (Treeviews != null)
                    {
                        foreach (TView tv in Treeviews)
                        {
                            // MenuNames is a colon-separated path, e.g. "A:B:C" gives the entries
                            // "A", "B" and "C", handed to TreeUtil.GetParentNode together with the
                            // tree.
                            string[] menus = tv.MenuNames.Split(':');
                            ArrayList al = new ArrayList();
                            foreach (string s in menus)
                                al.Add(s);

                            NTreeViewEx treeView = tree;
                            NTreeNode node = TreeUtil.GetParentNode(tv.ImageName, al, ref treeView);
                            // The returned node is tagged with the group name and given its image
                            // and tooltip.
                            node.Tag = tv.GroupName;

                            // The chained assignment also overwrites the band image, so the band
                            // ends up with the image of the last tree view in the group instead of
                            // the group's own image.
                            node.Image = band.Image = Globals.Images.Get(Path.GetFileNameWithoutExtension(tv.ImageName));
                            node.TooltipInfo.CaptionText = tv.ToolTip;
                        }
                    }
                }
                else if (item.Type == "panel")
                {
                    // The same gallery panel instance from Globals.Forms serves every "panel"
                    // group.
                    galleryPanel.SelectionMode = GalleryPanelSelectionMode.Single;
                    galleryPanel.Tag = item.Tag;
                    band = new NNavigationPaneBand();
                    band.Name = item.Name;
                    band.Text = item.Name;
                    band.Tag = item.Tag;
                    // The group image must be an Icon resource; the cast throws if the resource is
                    // missing or of another type.
                    band.Image = ((Icon)Shell.Resources.Images.ResourceManager.GetObject(Path.GetFileNameWithoutExtension(item.Image))).ToBitmap();

                    galleryPanel.ItemLayout = GalleryPanelLayout.List;
                    // Layout is suspended during the bulk item adds and resumed after the loop.
                    galleryPanel.Suspend();
                    // The size follows the pane: a pane 300 wide gives a 250 by 600 gallery.
                    int x = panel.Size.Width - 50;
                    int y = 600;
                    galleryPanel.Size = new Size(x, y);
                    ToolBoxPanels.Add(galleryPanel);
                    ToolBoxBands.Add(band);

                    // Only panels for the active culture whose PanelType is "toolbox" are listed,
                    // in DisplayOrder.
                    List<PanelDto> panels = Globals.Active.PlatformService.GetPanels().Where(i => i.Lang == Globals.Active.Culture).ToList();
                    panels = panels.Where(p => p.PanelType.Equals("toolbox")).OrderBy(p => p.DisplayOrder).ToList();

                    NGalleryItem galleryItem = null;
                    foreach (PanelDto pDto in panels)
                    {
                        galleryItem = new NGalleryItem();
                        // The panel's Tag is stored on the item's label, not on the gallery item
                        // itself.
                        galleryItem.Label.Tag = pDto.Tag;

                        NLabelElement item1 = galleryItem.Label;
                        item1.Suspend();
                        item1.ImageSize = new NSize(32, 32);
                        // Names ending in lowercase ".jpg" load as a plain Image; any other name
                        // is treated as an Icon resource and converted to a bitmap.
                        if (pDto.Image.EndsWith(".jpg"))
                            item1.Image = Shell.Resources.Images.ResourceManager.GetObject(Path.GetFileNameWithoutExtension(pDto.Image)) as Image;
                        else
                            item1.Image = (Shell.Resources.Images.ResourceManager.GetObject(Path.GetFileNameWithoutExtension(pDto.Image)) as Icon).ToBitmap();
                        item1.ContentAlign = ContentAlignment.MiddleCenter;
                        item1.TreatAsOneEntity = false;
                        item1.ImageAlign = ContentAlignment.MiddleLeft;
                        item1.TextAlign = ContentAlignment.MiddleLeft;
                        item1.Text = pDto.RichText;
                        item1.TooltipText = pDto.ToolTip;
                        // Each label is suspended while configured and resumed with false once its
                        // properties are set.
                        item1.Resume(false);

                        galleryPanel.Items.Add(galleryItem);
                    }

                    galleryPanel.Resume();

                    band.Controls.Add(galleryPanel);

                }
                else
                {
                    // Any other group type yields a band with text, tooltip and tag but no content
                    // controls.
                    band = new NNavigationPaneBand();
                    band.Name = item.Name;

                    band.Image = ((Icon)Shell.Resources.Images.ResourceManager.GetObject(Path.GetFileNameWithoutExtension(item.Image))).ToBitmap();
                    band.Image = null;

                    band.Text = item.Name;
                    band.TooltipText = item.Tooltip;
                    band.Tag = item.Tag;

                    // These bands are recorded in ToolBoxUserControls rather than ToolBoxBands.
                    ToolBoxUserControls.Add(band);
                }

                // Every branch assigns a band, so each shown group becomes one band in the pane.
                if (band != null)
                    panel.Controls.Add(band);
            }

            panel.Dock = DockStyle.Fill;

            return panel;
        }

        #region Collections

        /// <summary>
        /// Static and never cleared in this class, so each BuildToolbox call appends to them.
        /// </summary>
        public static List<NNavigationPaneBand> ToolBoxBands = new List<NNavigationPaneBand>();
        public static List<NGalleryPanel> ToolBoxPanels = new List<NGalleryPanel>();
        public static List<cTreeView> ToolBoxTreeviews = new List<cTreeView>();
        public static List<Control> ToolBoxUserControls = new List<Control>();

        #endregion Collections

        #region System messages

        /// <summary>
        /// Holds the answer from the most recent ConfirmClose dialog.
        /// </summary>
        private static DialogResult confirmClose = DialogResult.Cancel;

        /// <summary>
        /// When the ConfirmClose flag is off no dialog appears and Yes is returned.
        /// </summary>
        public static DialogResult ConfirmClose(string name)
        {
            if (!Globals.Flags.ConfirmClose)
                return DialogResult.Yes;

            // The main form is disabled while the dialog is open and re-enabled after it returns.
            Globals.Forms.MainForm.Enabled = false;
            string msg = "<font face='Tahoma' color='black' size='10'>Are you sure you want to close " + "<br><b>" + name + "</b>?</br></font>";
            DialogResult dr = DialogResult.Cancel;

            NTaskDialog ntdlg = new NTaskDialog();
            ntdlg.PreferredWidth = 400;
            ntdlg.Title = ("Close " + name);
            ntdlg.PredefinedButtons = TaskDialogButtons.Yes | TaskDialogButtons.No;
            ntdlg.DisplayPosition = TaskDialogDisplayPosition.ScreenCenter;
            ntdlg.Content.Text = msg;
            // The task dialog result is cast directly to DialogResult.
            dr = (DialogResult)ntdlg.Show();

            confirmClose = dr;
            Globals.Forms.MainForm.Enabled = true;

            return dr;
        }

        /// <summary>
        /// Controlled by the same ConfirmClose flag, but returns OK rather than Yes when
        /// confirmation is switched off; with the dialog shown the answer is Yes or No.
        /// </summary>
        public static DialogResult ConfirmDelete(string name)
        {


            if (!Globals.Flags.ConfirmClose)
                return DialogResult.OK;

            string msg = "<font face='Tahoma' color='black' size='10'>Are you sure you want to permanently delete " + "<br><b>" + name + "</b>?</br></font>";
            DialogResult dr = DialogResult.Cancel;

            NTaskDialog ntdlg = new NTaskDialog();
            ntdlg.PreferredWidth = 400;
            ntdlg.Title = ("Permanently Delete " + name + "?");
            ntdlg.PredefinedButtons = TaskDialogButtons.Yes | TaskDialogButtons.No;
            ntdlg.DisplayPosition = TaskDialogDisplayPosition.ScreenCenter;
            ntdlg.Content.Text = msg;
            dr = (DialogResult)ntdlg.Show();

            return dr;
        }

        /// <summary>
        /// Always shows the dialog regardless of any flag, titled "Close" followed by the name, and
        /// returns the Yes or No answer.
        /// </summary>
        public static DialogResult ConfirmSave(string name)
        {
            string msg = "<font face='Tahoma' color='black' size='10'>Do you want to save " + "<br><b>" + name + "</b>?</br></font>";
            DialogResult dr = DialogResult.Cancel;

            NTaskDialog ntdlg = new NTaskDialog();
            ntdlg.PreferredWidth = 400;
            ntdlg.Title = ("Close " + name);
            ntdlg.PredefinedButtons = TaskDialogButtons.Yes | TaskDialogButtons.No;
            ntdlg.DisplayPosition = TaskDialogDisplayPosition.ScreenCenter;
            ntdlg.Content.Text = msg;
            dr = (DialogResult)ntdlg.Show();

            return dr;
        }

        #endregion System messages
    }
}
