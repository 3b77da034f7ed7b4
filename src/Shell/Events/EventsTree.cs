/*
 * Handles user events for the shell's toolbox tree views and for the main window's commands. A
 * right-click on a single tree node stores that node in LastSelectedTreeNode. It then picks one of
 * four context menus from the node's name, its children and its parent. Every menu sends its
 * clicks to TreeView_ContextMenuCommandClick, which dispatches on the command's string Tag and
 * uses the stored node's Tag text as an element or system guid in calls to
 * Globals.Active.PlatformService. A left-click on a tagged node asks the user to configure an
 * unconfigured icustom function, and MainIDE_Executed maps main-window command tags to dialogs,
 * panel toggles, file operations and external processes. The menu commands depend on the
 * right-click having set LastSelectedTreeNode before the menu was shown.
 */
using MindFusion.Diagramming;
using Nevron.GraphicsCore;
using Nevron.Presentation.TextLayout;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Nevron.UI.WinForm.Docking;
using ShellInterface;
using Shell.Classes;
using Shell.Classes.Drawing;
using Shell.Classes.File;
using Shell.Classes.Manager;
using Shell.Classes.Node;
using Shell.Classes.Tree;
using Shell.UX.Forms;
using UI;
using UI.Controls;
using UI.Forms;
using UI.ViewPanels;
using UxDto;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using static Shell.Classes.File.Exports;
using Properties = Shell.Classes.Properties;

namespace Shell.Events
{
    /// <summary>
    /// Static event sink with no instance state, so its menu fields and LastSelectedTreeNode are
    /// shared by every tree view that routes events here.
    /// </summary>
    public static class EventsTree
    {        
        /// <summary>
        /// Controls the admin entries: while true, BuildTreeViewContextMenu appends Edit Platform
        /// Function and folder nodes get an admin-only menu. It is also passed to
        /// Configure.CfgFunction. Nothing in this class assigns it after its initial true.
        /// </summary>
        private static bool _Admin = true;

        /// <summary>
        /// Selects the builder that BuildTreeViewContextMenu uses. tree_MouseClick chooses the
        /// value from the right-clicked node's name suffix, its child count and its parent's name.
        /// </summary>
        private enum TreeviewMenuType
        {
            SingleNode,
            CustomIndicatorMenu,
            CustomIndicatorFolder,
            SystemFolder
        }

        /// <summary>
        /// Shared between the right-click handler and the menu handlers. It is set on each
        /// single-node right-click before any menu is built, and read by GetSingleNodeMenu,
        /// GetSystemFolderMenu, LoadElements and each dispatcher case that needs the node's Tag. A
        /// left click does not change it.
        /// </summary>
        private static NTreeNode LastSelectedTreeNode;

        /// <summary>
        /// Define context menus for the left side treeviews.
        /// </summary>
        private static NContextMenu m_SingleNodeMenu = null;
        /// <summary>
        /// Created once by the CustomIndicatorMenu property and reused for the life of the process,
        /// unlike the single-node and system-folder menus, which are rebuilt on every request.
        /// </summary>
        private static NContextMenu m_CustomIndicatorMenu = null;
        /// <summary>
        /// Cached by CustomIndicatorFolderMenu. Because the same instance comes back each time,
        /// BuildTreeViewContextMenu has to look for an existing EditPlatform command before it
        /// appends another.
        /// </summary>
        private static NContextMenu m_CustomIndicatorFolderMenu = null;
        /// <summary>
        /// Replaced by a fresh menu on every GetSystemFolderMenu call, so it only holds load
        /// commands when matching systems were found on that call.
        /// </summary>
        private static NContextMenu m_SystemFolderMenu = null;

        #region "Splitter 3. Tree control with buttons (like settings). Free region."

        /// <summary>
        /// THe tree view events can occur on many trees.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void tree_DragOver(object sender, DragEventArgs e)
        {
            // Any exception from the position check or the effect assignment is caught and
            // dropped, so a failed drag-over leaves the effect as it was and nothing reaches the
            // caller.
            try
            {
                // The mouse is 'captured' while dragging
                // we only deal with the toolbox treeviews, so...
                // Disallow drawing when outside (on another control or off panel) the toolbox panel
                if (Globals.Forms.ToolBoxNavigationPane.ClientRectangle.Contains(Globals.Forms.ToolBoxNavigationPane.PointToClient(System.Windows.Forms.Control.MousePosition)))
                {
                    // Within the toolbox panel the effect depends only on the sender's type: a
                    // cTreeView sender gets None and any other sender gets Move. When the mouse is
                    // outside the panel, the effect is not assigned at all.
                    cTreeView treeview = sender as cTreeView;
                    if (treeview is cTreeView)
                    {
                        e.Effect = DragDropEffects.None;
                    }
                    else e.Effect = DragDropEffects.Move;
                }
            }
            catch (Exception x) { string m = x.Message; }
        }

        public static void tree_MouseClick(object sender, MouseEventArgs e)
        {
            // Runs for every click, whatever the button, before either branch below.
            Globals.Forms.SetObject(sender);

            if (e.Button == MouseButtons.Right)
            {               
                cTreeView treeview = sender as cTreeView;
                if (treeview is cTreeView)
                {
                    try
                    {
                        NContextMenu theMenu = null;
                        NTreeNode[] selectedNodes = treeview.SelectedNodes;
                        NTreeNode selectedNode = null;
                        // Only a single selection gets a menu. Zero or several selected nodes end
                        // handling here, before LastSelectedTreeNode is updated.
                        if (selectedNodes.Length != 1) return;
                        selectedNode = selectedNodes[0];

                        // Must be set before BuildTreeViewContextMenu runs, because the
                        // single-node and system-folder builders read it and the command
                        // dispatcher later reads its Tag as the target guid.
                        LastSelectedTreeNode = selectedNode;

                        // Names are matched by suffix and the branches are tried in order. Any
                        // node whose name ends in 'Custom Indicators', including
                        // 'menu__Indicators_Custom Indicators', gets the folder menu. A childless
                        // node under that parent whose name does not start with 'menu_' gets the
                        // custom indicator menu instead of the single-node one.
                        if (selectedNode.Name.EndsWith("Custom Indicators") == true)
                        {
                            /// Custom Indicator base node
                            theMenu = BuildTreeViewContextMenu(TreeviewMenuType.CustomIndicatorFolder);
                        }

                        else if (
                            selectedNode.Name.EndsWith("System Functions") == true || 
                            selectedNode.Name.EndsWith("System Variables") == true || 
                            selectedNode.Name.EndsWith("System Logics") == true 
                            )
                        {
                            /// System nodes with unloaded elements
                            theMenu = BuildTreeViewContextMenu(TreeviewMenuType.SystemFolder, selectedNode.Name);
                        }

                        else
                        {
                            /// Filter out custom indicators on the main menu
                            if (selectedNode.Nodes.Count == 0 && selectedNode.Name.StartsWith("menu_") == false && 
                                selectedNode.Parent != null && selectedNode.Parent.Name == "menu__Indicators_Custom Indicators")
                            {
                                /// Custom Indicator options
                                theMenu = BuildTreeViewContextMenu(TreeviewMenuType.CustomIndicatorMenu);
                            }
                            else if (selectedNode.Nodes.Count == 0 && selectedNode.Name.StartsWith("menu_") == false)
                            {
                                /// All other single nodes quick menu
                                theMenu = BuildTreeViewContextMenu(TreeviewMenuType.SingleNode);
                            }
                            else
                            {
                                // Reached by nodes that have children or whose names start with
                                // 'menu_' and that match none of the folder suffixes, such as
                                // category nodes. When _Admin is false, theMenu stays null and no
                                // menu is shown.
                                if (_Admin == true)
                                {
                                    /// All other nodes
                                    theMenu = new NContextMenu();
                                    // Unlike the cached menus, this admin menu is built fresh on
                                    // every click and is not stored in any field.
                                    theMenu.ImageList = Globals.Images.Get(new[] { "platform" });
                                    // Uses the same dispatcher as every other menu, where the
                                    // EditPlatform and NewFunction tags are handled.
                                    theMenu.CommandClick += TreeView_ContextMenuCommandClick;

                                    theMenu.Commands.AddRange(new[] { BuildAdminEditMenu() });
                                    theMenu.Commands.AddRange(new[] { BuildAdminNewMenu() });
                                }
                            }
                        }           

                        // Positions the menu 50 pixels right of and 20 below the node's
                        // view-bounds origin, then converts that point to screen coordinates. For
                        // example, a node whose bounds start at (10, 40) gets the tree view's
                        // screen equivalent of (60, 60).
                        NRectangle nRect = selectedNode.ViewBounds;
                        Point location = new Point(nRect.X + 50, nRect.Y + 20);
                        location = treeview.PointToScreen(location);                        

                        // The type test skips Show when no menu was built, which in the branches
                        // above only happens for the non-admin folder case.
                        if (theMenu is NContextMenu) theMenu.Show(treeview, location);
                    }
                    catch (Exception x) { Globals.Message.Log(x); }
                }
            }
            else if (e.Button == MouseButtons.Left)
            {
                #region "find the task/function/etc that was selected"
                cTreeView treeview = sender as cTreeView;
                if (treeview is cTreeView)
                {
                    try
                    {
                        #region other

                        NTreeNode[] selectedNodes = treeview.SelectedNodes;
                        NTreeNode selectedNode = null;
                        // As in the right-click branch, anything other than exactly one selected
                        // node ends handling.
                        if (selectedNodes.Length != 1) return;
                        selectedNode = selectedNodes[0];
                        #endregion

                        #region If this has a UxDTOGuid, then check if its a custom indicator (ea) and and if it needs configuration
                        // Untagged nodes are ignored. A tagged node's Tag text is used as a system
                        // guid for the lookup below.
                        if (selectedNode.Tag != null)
                        {
                            bool forceCfg = false;

                            string guid = selectedNode.Tag.ToString();
                            // When the lookup returns null, or LibraryFunctionName is null,
                            // forceCfg stays false and the click has no further effect.
                            uxDtoFunction dtoFunction = Globals.Active.PlatformService.GetSystem(guid);
                            if (dtoFunction != null && dtoFunction.LibraryFunctionName != null)
                            {
                                // ToLower makes the name test case-insensitive, so 'iCustom' also
                                // matches. Only functions whose Configured flag is false trigger
                                // the prompt.
                                if(dtoFunction.LibraryFunctionName.ToLower() == "icustom" && dtoFunction.Configured == false)
                                {
                                    forceCfg = true;
                                }

                            }

                            if (forceCfg)
                            {
                                // Each fixed fragment is translated on its own, and the
                                // untranslated node text and the <b> markup are joined in between.
                                String msg = Globals.Text._T("Configure ") + selectedNode.Text + " ?";
                                String extMsg = Globals.Text._T("The Custom Indicator") + " <b>" + selectedNode.Text + "</b> " +
                                    Globals.Text._T("must be configured. Do you want to configure") + " <b>" + selectedNode.Text + "</b> " + Globals.Text._T("now") + "?";

                                UI.Forms.form_TaskDialog taskDlg = new UI.Forms.form_TaskDialog(msg, extMsg, 400);
                                // Show returns an int, which is compared with the numeric value of
                                // DialogResult.Yes.
                                if ((int)DialogResult.Yes == taskDlg.Show())
                                {
                                    // Sends a temporary TableNode carrying the node's caption and
                                    // guid. Its tag Name is 'forceNoClone', whereas CfgCI sends
                                    // 'forceUserToCongfigure' for the same kind of element.
                                    Configure.CfgElement(Globals.Active.PlatformService, new TableNode()
                                    {
                                        Caption = selectedNode.Text,
                                        Tag = new uxDtoTagType()
                                        {
                                            ElementGuid = selectedNode.Tag.ToString(),
                                            Value = "function",
                                            Name = "forceNoClone"
                                        }
                                    });
                                }
                                // Returns whether or not the user agreed, so a declined prompt
                                // also ends the click.
                                return;
                            }

                        }
                        #endregion

                    }
                    catch (Exception x)
                    {
                        Globals.Message.Log(x);
                    }
                }
                #endregion
            }
        }  

        /// <summary>
        /// Sets the expander back to Expanded whenever its animation ends, so even a collapse
        /// animation finishes with the expander open.
        /// </summary>
        public static void tree_Expander_AnimationEnd(object sender, EventArgs e)
        {
            if (sender is NExpander)
            {
                NExpander expander = sender as NExpander;
                expander.State = ExpanderState.Expanded;
            }
        }

        /// <summary>
        /// Builds a new leaf-node menu on each call and stores it in m_SingleNodeMenu, replacing
        /// the earlier instance. Each command's string Tag is what TreeView_ContextMenuCommandClick
        /// switches on, so a tag changed here must be changed there too.
        /// </summary>
        private static NContextMenu GetSingleNodeMenu(NTreeNode treenode)
        {
            List<NCommand> cmds = new List<NCommand>();

            bool isPlatformElement = true;

            NCommand ncCmd;

            if(treenode.Tag != null)
            {
                string handleGuid = treenode.Tag.ToString();
                uxDtoElement dtoElement = Globals.Active.PlatformService.GetUxElement(handleGuid);

                if(dtoElement != null && dtoElement.bReadOnly)
                {
                    isPlatformElement = false;
                }
            }

            isPlatformElement = true;

            m_SingleNodeMenu = new NContextMenu();

            // The image list order fixes the ImageIndex values below: 0 favorite, 1 delete, 2 all,
            // 3 export.
            m_SingleNodeMenu.ImageList = Globals.Images.Get(new[] { "favorite", "delete", "all", "export" });
            // The handler is attached to each new instance. Earlier instances keep their own
            // subscription but are no longer returned.
            m_SingleNodeMenu.CommandClick += TreeView_ContextMenuCommandClick;

            ncCmd = new NCommand();
            ncCmd.Checked = true;
            ncCmd.Properties.ImageIndex = 0;
            ncCmd.Properties.Text = _T("Add to Favorites");
            ncCmd.Properties.Tag = "add to favorites";
            cmds.Add(ncCmd);

            if(isPlatformElement)
            {
                ncCmd = new NCommand();
                ncCmd.Checked = true;
                ncCmd.Properties.ImageIndex = 1;
                ncCmd.Properties.Text = _T("Delete");
                ncCmd.Properties.Tag = "delete";
                cmds.Add(ncCmd);
            }

            ncCmd = new NCommand();
            ncCmd.Checked = true;
            ncCmd.Properties.ImageIndex = 2;
            ncCmd.Properties.Text = _T("Find All References");
            ncCmd.Properties.Tag = "find all references";
            cmds.Add(ncCmd);

            ncCmd = new NCommand();
            ncCmd.Checked = true;
            ncCmd.Properties.ImageIndex = 3;
            ncCmd.Properties.Text = _T("Export");
            ncCmd.Properties.Tag = "export";
            cmds.Add(ncCmd);

            // Entries appear in the order they were added: favorites, delete when included,
            // references, export.
            m_SingleNodeMenu.Commands.AddRange(cmds.ToArray());

            return m_SingleNodeMenu;
        }

        /// <summary>
        /// Creates the folder menu on first access and then returns the same instance. Its 'reload
        /// indicators' and 'change folder' tags dispatch to LoadCustomIndicators and
        /// ChangePreference.
        /// </summary>
        private static NContextMenu CustomIndicatorFolderMenu
        {
            get
            {
                if (m_CustomIndicatorFolderMenu == null)
                {
                    m_CustomIndicatorFolderMenu = new NContextMenu();

                    m_CustomIndicatorFolderMenu.ImageList = Globals.Images.Get(new[] { "import", "folder" });
                    m_CustomIndicatorFolderMenu.CommandClick += TreeView_ContextMenuCommandClick;                    

                    var reloadCmd = new NCommand();
                    reloadCmd.Checked = true;
                    reloadCmd.Properties.ImageIndex = 0;
                    reloadCmd.Properties.Text = _T("Reload Indicators");
                    reloadCmd.Properties.Tag = "reload indicators";

                    var changeFolderCmd = new NCommand();
                    changeFolderCmd.Checked = true;
                    changeFolderCmd.Properties.ImageIndex = 1;
                    changeFolderCmd.Properties.Text = _T("Change Folder");
                    changeFolderCmd.Properties.Tag = "change folder";

                    m_CustomIndicatorFolderMenu.Commands.AddRange(new[] { reloadCmd, changeFolderCmd });
                }
                return m_CustomIndicatorFolderMenu;
            }
        }

        /// <summary>
        /// Creates the custom indicator menu on first access and then returns the cached instance.
        /// The 'cfg-ci' and 'import-idf' tags dispatch to CfgCI and ImportIdf with the stored
        /// node's Tag.
        /// </summary>
        private static NContextMenu CustomIndicatorMenu
        {
            get
            {
                if (m_CustomIndicatorMenu == null)
                {
                    m_CustomIndicatorMenu = new NContextMenu();

                    m_CustomIndicatorMenu.ImageList = Globals.Images.Get(new[] { "setup", "import" });
                    m_CustomIndicatorMenu.CommandClick += TreeView_ContextMenuCommandClick;                    

                    var cfgCmd = new NCommand();
                    cfgCmd.Checked = true;
                    cfgCmd.Properties.ImageIndex = 0;
                    cfgCmd.Properties.Text = _T("Configure Custom Indicator");
                    cfgCmd.Properties.Tag = "cfg-ci";

                    var importIdfCmd = new NCommand();
                    importIdfCmd.Checked = true;
                    importIdfCmd.Properties.ImageIndex = 1;
                    importIdfCmd.Properties.Text = _T("Import IDF");
                    importIdfCmd.Properties.Tag = "import-idf";

                    m_CustomIndicatorMenu.Commands.AddRange(new[] { cfgCmd, importIdfCmd });
                }
                return m_CustomIndicatorMenu;
            }
        }

        /// <summary>
        /// Builds the load menu for a System Functions, System Variables or System Logics node. It
        /// starts from the 20 latest systems and drops those whose Name equals a child node's text,
        /// and those for which GetSystemElements finds nothing under the node's guid. One survivor
        /// becomes a direct command and several become children of a Load command. Every command
        /// tag is menuName + ':' + SystemGuid, which LoadElements splits later.
        /// </summary>
        private static NContextMenu GetSystemFolderMenu(string menuName)
        {
            // Reset first so that, when no candidate survives, the result is an empty menu rather
            // than null. BuildTreeViewContextMenu loops over the returned menu's commands, and an
            // admin then sees only the edit entry.
            m_SystemFolderMenu = new NContextMenu();

            #region Anti Dependency Injection List
            List<uxDtoFunction> lDtoFunctions = Globals.Active.PlatformService.GetLatestSystem(20);

            if(LastSelectedTreeNode != null && LastSelectedTreeNode.Nodes != null)
            {
                foreach (NTreeNode node in LastSelectedTreeNode.Nodes)
                {
                    // A system whose Name equals a child node's Text counts as already loaded, and
                    // only the first such system is removed for each child. For example, children
                    // 'Alpha' and 'Beta' remove one system named Alpha and one named Beta.
                    uxDtoFunction dtoFunc = lDtoFunctions.Where(e => e.Name == node.Text).FirstOrDefault();                    
                    if (dtoFunc != null) lDtoFunctions.Remove(dtoFunc);
                }

                // The selected folder's Tag is the parent guid for the element lookups below and
                // again in LoadElements.
                string systemGuid = LastSelectedTreeNode.Tag.ToString().Trim();
                List<uxDtoFunction> lRemove = new List<uxDtoFunction>();

                // Removals are collected in lRemove and applied after the loop, because removing
                // items from lDtoFunctions while enumerating it would throw.
                foreach (var fun in lDtoFunctions)
                {
                    // Each remaining candidate costs one service call, so one right-click can make
                    // up to 20 GetSystemElements calls.
                    if (Globals.Active.PlatformService.GetSystemElements(fun.SystemGuid, systemGuid).Count() == 0)
                        lRemove.Add(fun);
                }

                lDtoFunctions = lDtoFunctions.Except(lRemove).ToList();
            }
            #endregion

            if (lDtoFunctions != null && lDtoFunctions.Count > 0)
            {
                m_SystemFolderMenu = new NContextMenu();

                m_SystemFolderMenu.ImageList = Globals.Images.Get(new[] { "import", "system" });
                m_SystemFolderMenu.CommandClick += TreeView_ContextMenuCommandClick;

                NCommand load = new NCommand();
                load.Checked = true;
                // Example: if systems A and B survive, the menu shows Load with sub-commands A and
                // B. If only A survives, A appears directly, and its tag is the folder name, a
                // colon, then A's SystemGuid.
                if (lDtoFunctions.Count == 1)
                {
                    load.Properties.ImageIndex = 1;
                    load.Properties.Text = lDtoFunctions.ElementAt(0).Name;
                    load.Properties.Tag = menuName + ":" + lDtoFunctions.ElementAt(0).SystemGuid;
                }
                else
                {
                    load.Properties.ImageIndex = 0;
                    load.Properties.Text = _T("Load");
                    // The parent tag 'load' has no case of its own. Clicking it falls to the
                    // default branch, where LoadElements finds no colon and does nothing.
                    load.Properties.Tag = "load";

                    foreach (var dtoFunc in lDtoFunctions)
                    {
                        NCommand ncFunc = new NCommand();
                        ncFunc.Checked = true;
                        ncFunc.Properties.ImageIndex = 1;
                        ncFunc.Properties.Text = dtoFunc.Name;
                        ncFunc.Properties.Tag = menuName + ":" + dtoFunc.SystemGuid;
                        load.Commands.Add(ncFunc);
                    }
                }

                m_SystemFolderMenu.Commands.AddRange(new[] { load });
            }

            return m_SystemFolderMenu;
        }

        /// <summary>
        /// Maps a menu type to its builder or cached menu. In admin mode it then appends an Edit
        /// Platform Function command unless one is already present. Without that check, each
        /// right-click on a cached folder or indicator menu would add another edit entry.
        /// </summary>
        private static NContextMenu BuildTreeViewContextMenu(TreeviewMenuType type, string menuName = "")
        {
            NContextMenu retval = null;

            switch (type)
            {
                case TreeviewMenuType.SingleNode:                    
                    retval = GetSingleNodeMenu(LastSelectedTreeNode);
                    break;            
                case TreeviewMenuType.CustomIndicatorFolder:                    
                    retval = CustomIndicatorFolderMenu;                    
                    break;
                case TreeviewMenuType.SystemFolder:                    
                    retval = GetSystemFolderMenu(menuName);
                    break;
                case TreeviewMenuType.CustomIndicatorMenu:
                    retval = CustomIndicatorMenu;
                    break;
            }

            bool hasEditMenu = false;
            // Only top-level commands are scanned. A command with a null Tag is skipped.
            foreach (NCommand cmd in retval.Commands)
                if (cmd.Properties.Tag != null && cmd.Properties.Tag.ToString() == "EditPlatform") hasEditMenu = true;

            if (_Admin && !hasEditMenu) retval.Commands.AddRange(new[] { BuildAdminEditMenu() });
            return retval;
        }

        /// <summary>
        /// Returns a new command on every call, so each menu gets its own instance. The
        /// EditPlatform tag is how BuildTreeViewContextMenu recognises it and how the dispatcher
        /// routes it.
        /// </summary>
        private static NCommand BuildAdminEditMenu()
        {
            NCommand ncCmd = new NCommand();
            ncCmd.Checked = true;
            ncCmd.Properties.ImageIndex = 1;
            ncCmd.Properties.Text = _T("Edit Platform Function");
            ncCmd.Properties.Tag = "EditPlatform";

            return ncCmd;
        }

        /// <summary>
        /// Its NewFunction tag makes the dispatcher call Configure.CfgFunction with an empty guid.
        /// </summary>
        private static NCommand BuildAdminNewMenu()
        {
            NCommand ncCmd = new NCommand();
            ncCmd.Checked = true;
            ncCmd.Properties.ImageIndex = 1;
            ncCmd.Properties.Text = _T("Create New Function");
            ncCmd.Properties.Tag = "NewFunction";

            return ncCmd;
        }

        #endregion

        /// <summary>
        /// Shared CommandClick handler for every menu in this class. Known tags call the matching
        /// action with LastSelectedTreeNode's Tag text as the guid. Any other tag, including the
        /// 'menuName:SystemGuid' tags from the system-folder menu, goes to LoadElements.
        /// </summary>
        private static void TreeView_ContextMenuCommandClick(object sender, CommandEventArgs e)
        {
            if(e.Command != null)
            {
                // The tag is read through ToString, so every command that reaches here needs a
                // non-null Tag. Each command built in this class sets one.
                switch(e.Command.Properties.Tag.ToString())
                {                    
                    case "reload indicators":
                        LoadCustomIndicators();
                        break;
                    case "change folder":
                        ChangePreference();
                        break;
                    case "add to favorites":
                        AddToFavorites(LastSelectedTreeNode.Tag.ToString());
                        break;
                    case "find all references":
                        GetReferences(LastSelectedTreeNode.Tag.ToString());
                        break;
                    case "delete":
                        Delete(LastSelectedTreeNode.Tag.ToString());
                        break;
                    case "cfg-ci":
                        CfgCI(LastSelectedTreeNode.Tag.ToString());
                        break;
                    case "import-idf":
                        ImportIdf(LastSelectedTreeNode.Tag.ToString());
                        break;                    
                    case "export":
                        Export(LastSelectedTreeNode.Tag.ToString());
                        break;
                    case "reload":
                        ReLoad(LastSelectedTreeNode.Tag.ToString());
                        break;
                    case "EditPlatform":
                        EditPlatform(LastSelectedTreeNode.Tag.ToString());
                        break;
                    case "NewFunction":
                        Configure.CfgFunction(Globals.Active.PlatformService, "", _Admin, true);
                        break;
                    default:
                        LoadElements(e);
                        break;
                }
            }
        }

        /// <summary>
        /// Splits a tag such as 'System Functions:abc' at each colon. When a second token exists,
        /// it loads that system's elements under the selected folder's guid into the folder's tree
        /// view. Only the second token is used, and a tag with no colon does nothing.
        /// </summary>
        private static void LoadElements(CommandEventArgs commandEventArgs)
        {
            var commandExecuted = commandEventArgs.Command.Properties.Tag.ToString();
            string[] cmdTokens = commandExecuted.Split(':');

            if (cmdTokens.Count() > 1)
            {
                string sysGuid = cmdTokens[1].Trim();            
                // Each element's name, guid and DisplayInfoes are passed to TreeUtil.AddTreeNode
                // together with the whole tree view that owns the selected node.
                NTreeViewEx tv = LastSelectedTreeNode.TreeView;

                string parentSysGuid = LastSelectedTreeNode.Tag.ToString().Trim();
                List<uxDtoElement> elements = Globals.Active.PlatformService.GetSystemElements(sysGuid, parentSysGuid);

                foreach (uxDtoElement uxFunc in elements)
                    TreeUtil.AddTreeNode(uxFunc.Name, uxFunc.ElementGuid, uxFunc.DisplayInfoes, ref tv);
            }
        }

        /// <summary>
        /// Reads the custom indicator folder from the 'Custom Indicator' option and, if prompt is
        /// true, asks for confirmation. It then fetches every indicator in that folder and adds
        /// each one to the first toolbox tree view whose Tag ends in 'function'. The dispatcher
        /// calls it with the default, so the menu path always shows the prompt.
        /// </summary>
        private static void LoadCustomIndicators(bool prompt = true)
        {
            string annex = Globals.Active.PlatformService.GetOptionValue("Custom Indicator");

            bool doIt = true;

            if (prompt)
            {
                // The content is HTML-like markup for NTaskDialog, with the folder path shown in
                // bold after a line break.
                string message = "<font face='Tahoma' color='black' size='10'>" +
                    Globals.Text._T("Reload Custom Indicators from:") + " <br><b>" + annex + "?</b></br><br><br>" +
                    Globals.Text._T("(To change the custom indicator folder, go to") + " Configure->Platform.)</br></br></font>";

                NTaskDialog ntd = new NTaskDialog();
                ntd.PreferredWidth = 400;
                ntd.Title = _T("Reload Custom Indicators?");
                ntd.PredefinedButtons = TaskDialogButtons.Yes | TaskDialogButtons.No;
                ntd.DisplayPosition = TaskDialogDisplayPosition.CenterParentForm;
                ntd.Content.Text = message;

                // Any result other than Yes, including closing the dialog, skips the reload.
                doIt = (int)DialogResult.Yes == ntd.Show() ? true : false;
            }

            if(doIt)
            {                
                List<uxDtoFunction> annexIndicators = Globals.Active.PlatformService.GetAllCustomIndicators(annex);
                // Tags are compared by suffix, so a tree view whose Tag is, for example,
                // 'treeview-function' matches.
                NTreeViewEx tv = FormFactory.ToolBoxTreeviews.Where(t => t.Tag.ToString().EndsWith("function")).FirstOrDefault();

                // Children are cleared only when the tree's first selected node is the Custom
                // Indicators folder. Otherwise the indicators are added without removing anything
                // already in the tree.
                if (tv.SelectedNodes.Count() > 0 && tv.SelectedNodes[0].Name.EndsWith("Custom Indicators"))
                    tv.SelectedNodes[0].Nodes.Clear();

                foreach (uxDtoFunction func in annexIndicators)
                {
                    // Each indicator is passed together with an 'icustom' name/value pair.
                    TreeUtil.AddTreeNode(func, ref tv, new uxDtoNVP() { Name = "icustom", Value = "forceUserToCongfigure" });
                }             
            }
        }

        /// <summary>
        /// Shows the options dialog for all options and, only when the user presses OK, saves the
        /// changed options through SetOptions.
        /// </summary>
        private static void ChangePreference(string value = "")
        {
            List<uxDtoOption> lOptions = Globals.Active.PlatformService.OptionsGetAll();
            var f = new form_Option((IShellService)Globals.Active.ShellService, Globals.Active.PlatformService, lOptions);

            if (f.ShowDialog() == DialogResult.OK)
            {
                Globals.Active.PlatformService.SetOptions(f.ChangedOptions);
                f.Dispose();
            }
        }

        /// <summary>
        /// Adds an element to the Favorites group. It modifies the DTO returned by GetUxElement:
        /// system guid '0', system name 'Favorites', a new element guid, and a single display info
        /// under the 'Favorites' menu path. It then saves the DTO and adds it to the matching
        /// toolbox tree. Only the types 'variable', 'logic' and those starting with 'function' are
        /// handled, and a null Type returns early.
        /// </summary>
        private static void AddToFavorites(string guid)
        {
            uxDtoElement dtoE = Globals.Active.PlatformService.GetUxElement(guid);

            if(dtoE != null)
            {
                if (dtoE.Type == null) return;

                if (dtoE.Type == "variable")
                {
                    // The as-cast expects the service to return a uxDtoVariable for the 'variable'
                    // type. For the function branch it likewise expects a uxDtoFunction.
                    uxDtoVariable dtoVar = dtoE as uxDtoVariable;

                    dtoVar.SystemGuid = "0";
                    dtoVar.SystemName = "Favorites";
                    // The new guid is written into both the element and its only display info, so
                    // they refer to the same element.
                    dtoVar.ElementGuid = Guid.NewGuid().ToString();
                    dtoVar.DisplayInfoes.Clear();
                    dtoVar.DisplayInfoes.Add(new uxDtoDisplayInfo() { ElementGuid = dtoVar.ElementGuid, TreeviewName = "treeview-variable", TreeviewMenuPath = "Favorites", IconIndexMedium = 0, DisplayOrder = 1 });
                    Globals.Active.PlatformService.SaveToDatabase(dtoVar);

                    // The target tree is the first whose Tag ends with the element type, for
                    // example 'variable'. If none matches, the favorite is saved but no node is
                    // added.
                    NTreeViewEx tv = FormFactory.ToolBoxTreeviews.Where(t => t.Tag.ToString().EndsWith(dtoVar.Type)).FirstOrDefault();
                    if (tv != null) TreeUtil.AddTreeNode(dtoVar, ref tv);
                }
                else if (dtoE.Type.StartsWith("function"))
                {
                    // StartsWith accepts any type beginning with 'function'. The tree search below
                    // then needs a tree Tag ending in that full type string.
                    uxDtoFunction dtoFunc = dtoE as uxDtoFunction;

                    dtoFunc.SystemGuid = "0";
                    dtoFunc.SystemName = "Favorites";
                    dtoFunc.ElementGuid = Guid.NewGuid().ToString();
                    dtoFunc.DisplayInfoes.Clear();
                    dtoFunc.DisplayInfoes.Add(new uxDtoDisplayInfo() { ElementGuid = dtoFunc.ElementGuid, TreeviewName = "treeview-function", TreeviewMenuPath = "Favorites", IconIndexMedium = 0, DisplayOrder = 1 });
                    Globals.Active.PlatformService.SaveToDatabase(dtoFunc);

                    NTreeViewEx tv = FormFactory.ToolBoxTreeviews.Where(t => t.Tag.ToString().EndsWith(dtoFunc.Type)).FirstOrDefault();
                    if (tv != null) TreeUtil.AddTreeNode(dtoFunc, ref tv);
                }
                else if (dtoE.Type == "logic")
                {
                    // Logic elements are changed through the base DTO type, with no cast, using
                    // the 'treeview-logic' display info.
                    dtoE.SystemGuid = "0";
                    dtoE.SystemName = "Favorites";
                    dtoE.ElementGuid = Guid.NewGuid().ToString();
                    dtoE.DisplayInfoes.Clear();
                    dtoE.DisplayInfoes.Add(new uxDtoDisplayInfo() { ElementGuid = dtoE.ElementGuid, TreeviewName = "treeview-logic", TreeviewMenuPath = "Favorites", IconIndexMedium = 0, DisplayOrder = 1 });
                    Globals.Active.PlatformService.SaveToDatabase(dtoE);
                    NTreeViewEx tv = FormFactory.ToolBoxTreeviews.Where(t => t.Tag.ToString().EndsWith(dtoE.Type)).FirstOrDefault();
                    if (tv != null) TreeUtil.AddTreeNode(dtoE, ref tv);
                }
            }
        }

        /// <summary>
        /// Asks for confirmation by element name, then deletes the element through the platform
        /// service. Exceptions from the lookup, the dialog or the deletion are logged instead of
        /// propagating.
        /// </summary>
        private static void Delete(string guid)
        {
            try
            {
                uxDtoElement dtoElement = Globals.Active.PlatformService.GetUxElement(guid);
                if (dtoElement != null)
                {
                    form_TaskDialog td = new form_TaskDialog(_T("Delete Element") + " " + dtoElement.Name,
                        _T("Are you sure you want to delete") + " <b>" + dtoElement.Name + "</b>?", 400);

                    bool updateTreeview = false;

                    // Only an explicit Yes deletes. Any other result leaves the element in place.
                    if ((int)System.Windows.Forms.DialogResult.Yes == td.Show())
                    {
                        Globals.Active.PlatformService.DeleteElement(dtoElement);

                        if (updateTreeview)
                        {
                            cTreeView treeview = LastSelectedTreeNode.TreeView as cTreeView;

                            if (LastSelectedTreeNode.Parent is NTreeNode)
                            {
                                NTreeNode ntreenode = LastSelectedTreeNode.Parent as NTreeNode;
                                ntreenode.Nodes.Remove(LastSelectedTreeNode);
                            }
                        }
                    }
                }
            }
            catch (Exception x) { Globals.Message.Log(x); }
        }

        /// <summary>
        /// Opens element configuration for a custom indicator through a temporary TableNode holding
        /// its name and guid, with the tag value 'function'. An unknown guid does nothing.
        /// </summary>
        private static void CfgCI(string guid)
        {
            uxDtoElement dtoElement = Globals.Active.PlatformService.GetUxElement(guid);
            if (dtoElement != null)
            {
                Configure.CfgElement(Globals.Active.PlatformService, new TableNode()
                {
                    Caption = dtoElement.Name,
                    Tag = new uxDtoTagType()
                    {
                        ElementGuid = dtoElement.ElementGuid,
                        Value = "function",
                        Name = "forceUserToCongfigure"
                    }
                });
            }
        }

        /// <summary>
        /// Shows a file picker for .idf files with an all-files fallback, and passes the chosen
        /// path to LoadFromIdfFile. Cancelling does nothing.
        /// </summary>
        private static void ImportIdf(string guid)
        {
            var ofd = new OpenFileDialog();
            ofd.Title = _T("Import IDF");

            // Set filter for file extension and default file extension 
            string extIDF = "*.idf";
            // Filter entries pair a display text with a pattern, separated by '|', giving ' IDF
            // File (*.idf)|*.idf|All Files (*)|*.*'. FilterIndex 1 selects the first pair, because
            // filter indexes start at 1.
            string filter = " IDF File (" + extIDF + ")|" + extIDF;
            filter += "|";
            filter += "All Files (*)|*.*";

            ofd.Filter = filter;
            ofd.FilterIndex = 1;
            ofd.RestoreDirectory = true;

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                Globals.Active.PlatformService.LoadFromIdfFile(ofd.FileName);
            }
        }

        /// <summary>
        /// Clones the element under a new guid and places the clone in the Favorites group with one
        /// display info. It exports the clone as JSON into the folder named by the ExportFolder
        /// option. The wait cursor is restored in finally, and errors are logged.
        /// </summary>
        private static void Export(string guid)
        {            
            var cur = Cursor.Current;

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                uxDtoElement dtoElement = Globals.Active.PlatformService.GetUxElement(guid);
                if (dtoElement != null)
                {                    
                    uxDtoElement clone = Globals.Active.PlatformService.Clone<uxDtoElement>(dtoElement, System.Guid.NewGuid().ToString());

                    clone.SystemGuid = "0";
                    clone.SystemName = "Favorites";

                    // Read before the Clear below, which would otherwise lose the original tree
                    // view name. It is null when the element has no display infos.
                    var treeviewName = clone.DisplayInfoes.Select(d => d.TreeviewName).FirstOrDefault();
                    clone.DisplayInfoes.Clear();
                    clone.DisplayInfoes.Add(new uxDtoDisplayInfo() { ElementGuid = clone.ElementGuid, TreeviewName = treeviewName, TreeviewMenuPath = "Favorites", IconIndexMedium = 0, DisplayOrder = 1 });

                    var dest = Globals.Active.PlatformService.GetOptionValue("ExportFolder");
                    // Example: a 'function' element named RSI with new guid g is written as
                    // function.RSI.g.json inside the export folder.
                    var fullName = System.IO.Path.Combine(dest, clone.Type + "." + clone.Name + "." + clone.ElementGuid + ".json");

                    Globals.Active.PlatformService.ExportElement(clone, fullName);
                }
            }
            catch (Exception x) { Globals.Message.Log(x); }
            finally
            {
                Cursor.Current = cur;
            }
        }

        private static void ReLoad(string guid)
        {            
        }

        private static void EditPlatform(string guid)
        {
            // A guid with no hyphen becomes an empty string before CfgFunction. A tag of '12' is
            // sent as '', while a hyphenated guid is passed unchanged.
            if (!guid.Contains("-"))
                guid = "";

            Configure.CfgFunction(Globals.Active.PlatformService, guid, _Admin, true);
        }

        private static string _T(string text)
        {
            return Globals.Text._T(text);
        }

        /// <summary>
        /// Shows the service's reference report as plain text in a standard message box.
        /// </summary>
        private static void GetReferences(string guid)
        {
            string result = Globals.Active.PlatformService.GetReferences(guid);
            MessageBox.Show(result);
        }

        /// <summary>
        /// Loads the system's DrawingXml into a new MindFusion Diagram and returns the ElementGuid
        /// of each node whose Tag is a uxDtoTagType. When no system is found, the diagram stays
        /// empty and an empty list is returned.
        /// </summary>
        private static List<string> GetAllTableNodeGuids(string guid)
        {
            Diagram diagram = new Diagram();
            var v = Globals.Active.PlatformService.GetSystem(guid);
            if (v != null)
            {
                // The stored bytes are decoded as ASCII, so any byte above 127 becomes '?' before
                // the XML is parsed.
                diagram.LoadFromString(System.Text.Encoding.ASCII.GetString(v.DrawingXml));
            }

            List<string> nodeGuids = new List<string>();

            // Nodes whose Tag is null or of another type are skipped, so the list can be shorter
            // than the node count.
            foreach (DiagramNode dnode in diagram.Nodes)
            {
                uxDtoTagType utagType = dnode.Tag as uxDtoTagType;
                if (utagType != null)                
                    nodeGuids.Add(utagType.ElementGuid);
            }

            return nodeGuids;
        }

        #region "Currently used Event Handlers"

        /// <summary>
        /// All Ui events branch from here
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void MainIDE_Executed(object sender, CommandContextEventArgs e)
        {
            // The dispatch key defaults to the sender's ToString text. An NCommandContext with a
            // non-null Tag uses the Tag text instead, so a command's tag, not its caption, selects
            // the branch.
            string s = sender.ToString();

            if (sender is NCommandContext)
            {
                NCommandContext cc = sender as NCommandContext;
                if (cc.Properties.Tag != null) s = cc.Properties.Tag.ToString();
            }

            if (s == "button-language")
            {
                #region language form

                // On OK the culture is switched at once. If the sender is a
                // UI.Controls.CommandContext, its caption becomes the flag name and its image the
                // chosen language's icon.
                form_Language f = new form_Language((IShellService)Globals.Active.ShellService, Globals.Active.PlatformService, Globals.Active.Culture);
                if (f.ShowDialog() == DialogResult.OK)
                {
                    Globals.Active.Culture = f.DtoLanguage.Lang;
                    if (sender is UI.Controls.CommandContext)
                    {
                        UI.Controls.CommandContext cc = sender as UI.Controls.CommandContext;
                        cc.Properties.Text = f.FlagName;
                        // The image index is found by looking the language up again by name
                        // through the platform service.
                        cc.Properties.ImageIndex = Globals.Active.PlatformService.GetLanguage(f.DtoLanguage.Name).ImageIndex;
                        cc.UpdateText();
                    }

                    // The shown text states that all language settings apply only after a restart.
                    // Cancelling the language dialog skips both the switch and this notice.
                    string text = _T("Restart DALSAFEN to apply all language settings");
                    form_TaskDialog td = new form_TaskDialog(text, text, 400, TaskDialogButtons.Ok);
                    td.Show();
                }
                #endregion
            }
            #region main platform file > new
            else if (s == "button-platform")
            {
                try
                {
                    // The 'platform' option holds an executable path. It is launched only if the
                    // file exists; otherwise the path is logged.
                    string exe = Globals.Active.PlatformService.GetOptionValue("platform");
                    if (System.IO.File.Exists(exe))
                    {
                        Shell.Classes.vProcess.Run(exe);
                    }
                    else
                    {
                        Globals.Message.Log("Platform not found:" + exe);
                    }
                }
                catch (Exception x) { Globals.Message.Log(x); }
            }
            #endregion
            #region help
            else if (s == "help-contents")
            {
                Globals.Active.ShowHelp("");
            }
            else if (s == "help-support")
            {
                Globals.Active.ShowHelp("");
            }
            else if (s == "help-getting-started")
            {
                Globals.Active.ShowHelp("");
            }
            else if (s == "help-about")
            {
                MessageBox.Show(Globals.Active.PlatformService.GetProductAndFolderName() + ":  " + Globals.Active.PlatformService.GetAppVersion());
            }
            else if (s == "help-updates")
            {
            }
            #endregion
            #region other
            else if (s == "button-editor")
            {
                #region Open selected system editor.                

                try
                {
                    // The editor opens the selected system's text file only when the editor
                    // executable, the platform executable and that file all exist. For example, a
                    // system named Alpha with extension txt is looked up as Alpha.txt in the
                    // platform executable's directory. Otherwise the editor starts with an empty
                    // file name.
                    string exe = Globals.Active.PlatformService.GetOptionValue("editor");
                    if (System.IO.File.Exists(exe))
                    {
                        string fileName = "";
                        if (Globals.Active.SelectedSystem != null)
                        {
                            string platformName = Globals.Active.PlatformService.GetOptionValue("platform");
                            if (System.IO.File.Exists(platformName))
                            {
                                platformName = System.IO.Path.GetDirectoryName(platformName);
                                fileName = System.IO.Path.Combine(platformName, Globals.Active.SelectedSystem.Name + "." + Globals.Active.PlatformService.GetPlatformTextExtension());
                                if (!System.IO.File.Exists(fileName))
                                    fileName = "";
                            }
                        }
                        Shell.Classes.vProcess.Run(exe, fileName);
                    }
                    else
                    {
                        Globals.Message.Log("Editor not found:" + exe);
                    }
                }
                catch (Exception x) { Globals.Message.Log(x); }

                #endregion
            }
            else if (s == "file-open")
            {
                #region main platform file open drawing
                UI.UxUtil.OpenSystemPrompt((IShellService)Globals.Active.ShellService, Globals.Active.PlatformService);
                #endregion
            }
            else if (s == "button-new" || s == "file-new")
            {
                // The toolbar button and the File menu entry both create a new system through the
                // same helper.
                UxUtil.CreateNewSystem((IShellService)Globals.Active.ShellService, Globals.Active.PlatformService);
            }
            else if (s == "file-close")
            {
                #region main platform file close
                Utilities.CloseSystem(false);
                #endregion
            }
            else if (s == "file-exit")
            {
                #region main platform file exit app
                Utilities.ApplicationExit(null);
                #endregion
            }
            else if (s == "button-save" || s == "file-export")
            {
                #region main platform file save/save as/export
                // Save and export both need a selected system and an active document; otherwise
                // nothing happens, not even a status message. Export always saves first, so the
                // export runs on just-saved state.
                if (Globals.Active.SelectedSystem != null && Globals.Active.ActiveDocument != null)
                {
                    DrawingUtil.SaveAll();
                    Globals.Message.WriteStatus(_T("Saved") + Globals.Active.ActiveDocument.Text);

                    if (s == "file-export")
                    {
                        // The dialog opens in the roaming application data folder. Cancelling
                        // skips only the export, because the save above has already run.
                        SaveFileDialog Caption = new SaveFileDialog();
                        Caption.Filter = "DALSAFEN File|*.zip|All Files|*.*";
                        Caption.Title = _T("Export") + " " + Globals.Active.SelectedSystem;
                        Caption.InitialDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                        if (Caption.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            var cur = Cursor.Current;
                            // The cursor is restored even if ExportSystem throws; the error is logged.
                            Cursor.Current = Cursors.WaitCursor;
                            try { Globals.Active.PlatformService.ExportSystem(Globals.Active.SelectedSystem.SystemGuid, Caption.FileName); }
                            catch (Exception x) { Globals.Message.Log(x); }
                            finally { Cursor.Current = cur; }
                        }
                    }
                }
                #endregion
            }
            else if (s == "file-save-as")
            {
            }
            else if (s == "button-close-all")
            {
                Utilities.CloseSystem(false);
            }
            else if (s == "edit-copy")
            {
            }
            else if (s == "edit-cut")
            {
            }
            else if (s == "edit-paste")
            {
            }
            else if (s == "view-output")
            {
                #region main platform show/hide output window
                // The output and task list panels are toggled together, based on the output
                // panel's visibility. After both are displayed, the output panel is selected
                // again.
                Globals.Forms.PanelOutputOutput.Select();
                if (Globals.Forms.PanelOutputOutput.Visible)
                {
                    Globals.Forms.PanelOutputOutput.Close();
                    Globals.Forms.PanelOutputTaskList.Close();
                }
                else
                {
                    Globals.Forms.PanelOutputOutput.Display();
                    Globals.Forms.PanelOutputTaskList.Display();

                    Globals.Forms.PanelOutputOutput.Select();
                }
                #endregion
            }
            else if (s == "view-properties")
            {
                #region main platform show/hide the properties window
                // Toggles the properties panel based on its current visibility.
                if (Globals.Forms.PanelProperties.Visible)
                {
                    Globals.Forms.PanelProperties.Close();
                }
                else
                {
                    Globals.Forms.PanelProperties.Display();
                }
                #endregion
            }
            else if (s == "view-toolbox")
            {
                #region main platform show/hide the toolbox window
                // Toggles the toolbox panel based on its current visibility.
                if (Globals.Forms.PanelToolBox.Visible)
                {
                    Globals.Forms.PanelToolBox.Close();
                }
                else
                {
                    Globals.Forms.PanelToolBox.Display();
                }
                #endregion
            }
            else if (s == "view-welcome")
            {
                // Reuses an open document whose string Tag equals 'welcome' in any letter case,
                // making it active and returning. A new cWelcome is created only when no such
                // document exists.
                foreach (NUIDocument doc in Globals.Active.DocumentManager.Documents)
                {
                    if (doc.Tag != null && doc.Tag is string)
                    {
                        if (doc.Tag.ToString().ToLower() == "welcome") 
                        {
                            Globals.Active.DocumentManager.ActiveDocument = doc;
                            return;
                        }
                    }
                }

                Globals.Forms.Welcome = new cWelcome((IShellService)Globals.Active.ShellService, Globals.Active.PlatformService, Globals.Active.DocumentManager, true);
            }
            else if (s == "button-build")
            {
                string result = "";
                Globals.Active.PlatformService.StartBuild((IShellService)Globals.Active.ShellService, ref result, false);
            }
            #endregion
            #region admin/edit menu

            #region "Admin menu"
            else if (s.StartsWith("admin-"))
            {
                // Every tag starting with 'admin-' opens the same form_RecordSetBase, and the
                // suffix is not passed to it. The wait cursor covers only the form's construction
                // and is restored before Show.
                try
                {
                    var cur = Cursor.Current;
                    Cursor.Current = Cursors.WaitCursor;

                    form_RecordSetBase ff = new form_RecordSetBase();

                    Cursor.Current = cur;
                    ff.Show();
                }
                catch (Exception x) { Globals.Message.Log(x); }
            }
            #endregion
            else if (s == "button-configure")
            {
                #region configure platform

                // ConvertAll builds new uxDtoOption objects field by field, so edits in the dialog
                // change these copies. Only the changed options are written back through
                // SetOptions on OK.
                var cur = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;

                List<uxDtoOption> lOptions = Globals.Active.PlatformService.OptionsGetAll()
                .ConvertAll(ob => new uxDtoOption()
                {
                    Name = ob.Name,
                    DisplayName = ob.DisplayName,
                    Category = ob.Category,
                    DataType = ob.DataType,
                    Value = ob.Value,
                    EnumType = ob.EnumType,
                    Icon = ob.Icon,
                    DisplayOrder = ob.DisplayOrder,
                    Lang = ob.Lang,
                    ToolTip = ob.ToolTip,
                    DefaultValue = ob.DefaultValue
                });
                var f1 = new form_Option((IShellService)Globals.Active.ShellService, Globals.Active.PlatformService, lOptions);
                // Changed options are saved only when the dialog closes with OK.
                if (f1.ShowDialog() == DialogResult.OK)
                    Globals.Active.PlatformService.SetOptions(f1.ChangedOptions);

                f1.Dispose();

                Cursor.Current = cur;

                #endregion
            }
            else
            {
                // Any unrecognised key is only logged, using the sender's ToString text rather
                // than its tag.
                string msg = "Main event, selected: " + sender.ToString();
                Globals.Message.Log(Globals.MessageType.None, msg);
            }
            #endregion
        }

        public static void MainIDE_Recent(object sender, CommandContextEventArgs e)
        {
        }

        public static void StatusBar_PanelClick(object sender, StatusBarPanelClickEventArgs e)
        {
        }
        #endregion

        private static void treeview_DoubleClick(object sender, EventArgs e)
        {
        }

        public static void m_PropertyGrid_PropertyValueChanged(object s, System.Windows.Forms.PropertyValueChangedEventArgs e)
        {
            if (s is SystemProperties)
            {
                SystemProperties p = (SystemProperties)s;
            }
        }

        public static void PanelProperties_Closed(object sender, PanelEventArgs e)
        {
        }

        public static void DalsafenIDE_Resize(object sender, EventArgs e)
        {
        }

        public static void DalsafenIDE_Exit(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // When ForceExit is set, this handler does nothing and the form closes without
            // ApplicationExit.
            if (Globals.Active.ForceExit) return;
            Utilities.ApplicationExit(e);

            // Runs after ApplicationExit, passing the 'metaeditor' option's path and the main
            // form's current size to PopApp.
            Shell.Classes.vProcess.PopApp(Globals.Active.PlatformService.GetOptionValue("metaeditor"), Globals.Forms.MainForm.Size);
        }

        /// <summary>
        /// Needs an open system, or it only logs a message. The gallery item's label tag, with
        /// every 'manager-' removed and then lowercased, names the manager: 'manager-Risk' becomes
        /// 'risk'.
        /// </summary>
        public static void SystemManagerClick(object sender, NGalleryItemEventArgs e)
        {
            if (Globals.Active.SelectedSystem == null)
            {
                Globals.Message.Log(_T("A system must be open to configure a System Manager"));
            }
            else FactoryManagerConfiguration.CfgManager(Globals.Active.PlatformService, Globals.Active.SelectedSystem, e.Item.Label.Tag.ToString().Replace("manager-","").ToLower());
        }
    }
}
