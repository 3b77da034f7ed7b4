/*
 * Static handlers connect the IDE's toolbox tree views and main menu to their actions. A
 * right-click on a tree stores the single selected node in LastSelectedTreeNode, picks a context
 * menu from the node's name, children and parent, and shows it. Every tree menu sends clicks to
 * TreeView_ContextMenuCommandClick, which matches the command's Tag string and runs an action that
 * reads the stored node's Tag as an element guid. Actions query and update the Element, Function,
 * Variable and Dependency tables through PlatformDAL and then add or remove tree nodes to match. A
 * left-click offers to configure an unconfigured custom indicator, and MainIDE_Executed dispatches
 * main-menu commands by their Tag string.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Nevron.UI.WinForm.Docking;
using talvaRel.BLL;
using talvaRel.BLL.Engines;
using talvaRel.Classes;
using talvaRel.Classes.Drawing;
using talvaRel.Classes.Manager;
using talvaRel.Classes.Node;
using talvaRel.Classes.Tree;
using talvaRel.Model;
using talvaRel.UX.Controls;
using talvaRel.UX.Forms;
using TabPage = System.Windows.Forms.TabPage;

namespace talvaRel.Events
{
	public static class EventsTree
	{
		/// <summary>
		/// Kinds of context menu the right-click handler can ask for; BuildTreeViewContextMenu
		/// switches on these values.
		/// </summary>
		enum TreeviewMenuType
		{
			SingleNode,
			CustomIndicatorMenu,
			CustomIndicatorFolder,
            SystemFolder
        }

		/// <summary>
		/// When set, BuildTreeViewContextMenu appends "Edit Platform Function" to the chosen tree
		/// menu, folder nodes not matched otherwise get an admin menu, and the value is passed on
		/// to CfgFunction.
		/// </summary>
		private static bool _Admin;

		/// <summary>
		/// Node of the most recent single-node right-click. tree_MouseClick sets it before any menu
		/// is built, and the menu builders and every node action read it, so a command acts on the
		/// node its menu was opened for.
		/// </summary>
		private static NTreeNode LastSelectedTreeNode;

		#region TreeView Events

		/// <summary>
		/// Replaced on each call to GetSingleNodeMenu, because whether Delete appears depends on
		/// the node's element.
		/// </summary>
		private static NContextMenu m_SingleNodeMenu;
		/// <summary>
		/// Built on first access and then reused. Image indices 0 and 1 refer to "setup" and
		/// "import", in the order passed to Globals.Images.Get. The Tags "cfg-ci" and "import-idf"
		/// are matched in TreeView_ContextMenuCommandClick.
		/// </summary>
		private static NContextMenu CustomIndicatorMenu
		{
			get
			{
				if (m_CustomIndicatorMenu == null)
				{
					m_CustomIndicatorMenu = new NContextMenu();
					m_CustomIndicatorMenu.ImageList = Globals.Images.Get(new[] { "setup", "import"});
					m_CustomIndicatorMenu.CommandClick += TreeView_ContextMenuCommandClick;
					
					var cConfigure = new NCommand {Checked = true, Properties = {ImageIndex = 0, Text = _T("Configure Custom Indicator"), Tag = "cfg-ci"}};
					var cImport = new NCommand { Checked = true, Properties = { ImageIndex = 1, Text = _T("Import IDF"), Tag = "import-idf" } };
					m_CustomIndicatorMenu.Commands.AddRange(new[] { cConfigure, cImport });
				}
				return m_CustomIndicatorMenu;
			}
		}
		private static NContextMenu m_CustomIndicatorMenu;

		/// <summary>
		/// Built once and cached like CustomIndicatorMenu. Its Tags "reload indicators" and "change
		/// folder" are matched in TreeView_ContextMenuCommandClick.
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

					var cReload = new NCommand { Checked = true, Properties = { ImageIndex = 0, Text = _T("Reload Indicators"), Tag = "reload indicators" } };
					var cChangeFolder = new NCommand { Checked = true, Properties = { ImageIndex = 1, Text = _T("Change Folder"), Tag = "change folder" } };
					m_CustomIndicatorFolderMenu.Commands.AddRange(new[] { cReload, cChangeFolder });
				}
				return m_CustomIndicatorFolderMenu;
			}
		}
		private static NContextMenu m_CustomIndicatorFolderMenu;

		private static NContextMenu m_SystemFolderMenu;
		/// <summary>
		/// Builds a new menu for a leaf node with Add to Favorites, Delete, Find All References and
		/// Export, in that order. The node's Tag is read as an element guid, and Delete is left out
		/// when the Element with that guid is read-only. A null Tag or no matching element keeps
		/// Delete in.
		/// </summary>
		private static NContextMenu GetSingleNodeMenu(NTreeNode treenode)
		{
			var commands = new List<NCommand>();
			var bIcon = true;
			if (treenode.Tag != null)
			{
				var guid = treenode.Tag.ToString();
				using (var dal = new PlatformDAL<Element>())
				{
					var element = dal.Table.FirstOrDefault(el => el.ElementGuid == guid);
					if (element != null)
					{
						//Read-only elements cannot be deleted
						if (element.ReadOnly) bIcon = false;
					}
				}
			}

			// The image indices used below follow this order: 0 favorite, 1 delete, 2 all, 3
			// export.
			m_SingleNodeMenu = new NContextMenu();
			m_SingleNodeMenu.ImageList = Globals.Images.Get(new[] {"favorite", "delete", "all", "export"});
			m_SingleNodeMenu.CommandClick += TreeView_ContextMenuCommandClick;
			
			var add2Favorites = new NCommand {Checked = true, Properties = {ImageIndex = 0, Text = _T("Add to Favorites"), Tag = "add to favorites"}};
			commands.Add(add2Favorites);

            if(bIcon)
            {
				var delete = new NCommand {Checked = true, Properties = {ImageIndex = 1, Text = _T("Delete"), Tag = "delete"}};
				commands.Add(delete);
			}

			var references = new NCommand { Checked = true, Properties = { ImageIndex = 2, Text = _T("Find All References"), Tag = "find all references" } };
			commands.Add(references);

			var export = new NCommand {Checked = true, Properties = {ImageIndex = 3, Text = _T("Export"), Tag = "export"}};
            commands.Add(export);

			m_SingleNodeMenu.Commands.AddRange(commands.ToArray());
			return m_SingleNodeMenu;
		}
		/// <summary>
		/// Builds the menu that loads elements from a system into a system folder. The candidates
		/// are all Function rows of type "system". A system is dropped if its name already appears
		/// as a child of the selected folder, or if it has no Element whose Type starts with the
		/// folder's Tag. Each system command's Tag is menuName + ":" + SystemGuid; this reaches the
		/// default branch of TreeView_ContextMenuCommandClick, and LoadElements splits it on ':'.
		/// </summary>
		private static NContextMenu GetSystemFolderMenu(string menuName)
		{
			// An empty menu is assigned first, so the method returns a menu with no commands when
			// no system survives the filtering.
			m_SystemFolderMenu = new NContextMenu();

			// Get the system functions in database
			// do not include functions of the same name as the nodes in the selected folder
			// do not include systems without elements of the selected folder's type

			List<dtoFunction> systems = null;

			using (var dal = new PlatformDAL<Function>())
			{
				// ToList materialises the rows so that List.ConvertAll can wrap each one in a
				// dtoFunction.
				systems = dal.Table.Where(el => el.Type == "system")
					  .ToList()
					  .ConvertAll(f =>
					  {
						  return new dtoFunction(f, f.ElementGuid);
					  })
				      .ToList();
            }

			if (LastSelectedTreeNode != null && LastSelectedTreeNode.Nodes != null)
			{
				foreach (NTreeNode node in LastSelectedTreeNode.Nodes)
				{
					// Systems are matched to child nodes by display text against Name. Each child
					// node removes only the first system with that name.
					var system = systems.Where(e => e.Name == node.Text).FirstOrDefault();
					if (system != null)
                        systems.Remove(system);
				}

				// The folder's Tag is used as a type prefix for StartsWith; for example, an
				// Element Type "function-mql" matches a Tag of "function".
				var type = LastSelectedTreeNode.Tag.ToString().Trim();

				// Collects systems with no element of the folder's type so they can be removed
				// after the loop. Removing from systems while a foreach iterates it would throw.
				var duplicates = new List<dtoFunction>();
				foreach (var system in systems)
				{
					// A new data-access context is opened for each remaining system, so the count
					// query runs once per system.
					using (var dal = new PlatformDAL<Element>())
					{
						if (dal.Table.Where(e => e.SystemGuid == system.SystemGuid && e.Type.StartsWith(type)).Count() == 0)
						{
							duplicates.Add(system);
						}
					}
				}
				systems = systems.Except(duplicates).ToList();
			}

			if (systems != null && systems.Count > 0)
			{ 
				m_SystemFolderMenu = new NContextMenu();
				m_SystemFolderMenu.ImageList = Globals.Images.Get(new[] { "import", "system" });
                m_SystemFolderMenu.CommandClick += TreeView_ContextMenuCommandClick;

                var baseMenu = new NCommand { Checked = true };

                // If only one system, then remove the sub menu 
				if (systems.Count == 1)
				{
                    // With one system the top command itself carries the system's Tag, so clicking
                    // it loads that system directly.
                    baseMenu.Properties.ImageIndex = 1;
                    baseMenu.Properties.Text = systems.ElementAt(0).Name;
                    baseMenu.Properties.Tag = menuName + ":" + systems.ElementAt(0).SystemGuid;
				}
				else
				{
					// With several systems, the parent command's Tag "load" has no ':'. If it
					// reaches LoadElements through the default branch, the split yields one part
					// and nothing is loaded.
					baseMenu.Properties.ImageIndex = 0;
					baseMenu.Properties.Text = _T("Load");
					baseMenu.Properties.Tag = "load";
                    foreach (var system in systems)
					{
						// For folder name N and system guid G the Tag is "N:G", and LoadElements
						// takes G from the part after the colon.
						var cSystem = new NCommand { Checked = true, Properties = {ImageIndex = 1, Text = system.Name, Tag = menuName + ":" + system.SystemGuid} };
						baseMenu.Commands.Add(cSystem);
					}
				}
				m_SystemFolderMenu.Commands.AddRange(new[] { baseMenu });
			}

			return m_SystemFolderMenu;
		}
		/// <summary>
		/// Returns the menu for the given type. SingleNode and SystemFolder menus are rebuilt from
		/// LastSelectedTreeNode on each call, and the two custom-indicator menus are the cached
		/// ones. When _Admin is set, an Edit Platform Function command is appended to the chosen
		/// menu.
		/// </summary>
		private static NContextMenu BuildTreeViewContextMenu(TreeviewMenuType type, string menuName = "")
		{
			NContextMenu menu = null;
			switch (type)
			{
				case TreeviewMenuType.SingleNode:			menu = GetSingleNodeMenu(LastSelectedTreeNode); break;
				case TreeviewMenuType.CustomIndicatorFolder: menu = CustomIndicatorFolderMenu; break;
				case TreeviewMenuType.SystemFolder: menu = GetSystemFolderMenu(menuName); break;
                case TreeviewMenuType.CustomIndicatorMenu:	menu = CustomIndicatorMenu; break;
			}

			if (_Admin)
			{
				menu.Commands.AddRange(new[] { BuildAdminEditMenu() });
			}
			return menu;
		}
		/// <summary>
		/// Both admin commands use image index 1 of the image list of the menu they join. Their
		/// Tags "EditPlatform" and "NewFunction" are dispatched in
		/// TreeView_ContextMenuCommandClick.
		/// </summary>
		private static NCommand BuildAdminEditMenu()
		{
			return new NCommand{Checked = true, Properties = {ImageIndex = 1, Text = _T("Edit Platform Function"), Tag = "EditPlatform"}};
		}
		private static NCommand BuildAdminNewMenu()
		{
			return new NCommand{Checked = true, Properties = {ImageIndex = 1, Text = _T("Create New Function"), Tag = "NewFunction"}};
		}

		/// <summary>
		/// Sets drag feedback. While the cursor is inside the toolbox navigation pane, a drag over
		/// a cTreeView sender shows no effect and any other sender shows Move. Outside the pane, or
		/// if an exception occurs, e.Effect is left as it was.
		/// </summary>
		public static void tree_DragOver(object sender, DragEventArgs e)
		{
			try
			{
				Point pt = Globals.Forms.ToolBoxNavigationPane.PointToClient(Control.MousePosition);
				if (Globals.Forms.ToolBoxNavigationPane.ClientRectangle.Contains(pt))
				{
					if (sender is cTreeView)
					{
						e.Effect = DragDropEffects.None;
					}
					else
					{
						e.Effect = DragDropEffects.Move;
					}
				}
			}
			catch (Exception ex)
			{
                var msg = ex.Message;
			}
       	}

		public static void tree_MouseClick(object sender, MouseEventArgs e)
		{
			// The sender is registered before the button is checked, so this happens for every
			// mouse button.
			Globals.Forms.SetObject(sender);

			if (e.Button == MouseButtons.Right)
			{
				//RIGHT CLICK
				var tree = sender as cTreeView;
				if (tree != null)
				{
					try
					{
						NContextMenu menu = null;

						//Get selected node
						var nodes = tree.SelectedNodes;
						NTreeNode node = null;

                        // exit unless exactly one node is selected
                        if (nodes.Length != 1) return;
						node = nodes[0];

						// Stored before the menu is built, because the builders and the later
						// command actions read the node from this field.
						LastSelectedTreeNode = node;

                        // Folders are recognised by name suffix. A name ending in "Custom
                        // Indicators" gets the folder menu. Names ending in the three System
                        // suffixes get the system-load menu, with the node name as the prefix of
                        // each command Tag.
                        if (node.Name.EndsWith("Custom Indicators"))
						{
							menu = BuildTreeViewContextMenu(TreeviewMenuType.CustomIndicatorFolder, "");
						}
						else if (node.Name.EndsWith("System Functions") || node.Name.EndsWith("System Variables") || node.Name.EndsWith("System Logics"))
						{
							menu = BuildTreeViewContextMenu(TreeviewMenuType.SystemFolder, node.Name);
						}
						else if (node.Nodes.Count == 0 && !node.Name.StartsWith("menu_")&& node.Parent != null && node.Parent.Name == "menu__Indicators_Custom Indicators")
						{
							menu = BuildTreeViewContextMenu(TreeviewMenuType.CustomIndicatorMenu, "");
						}
						else if (node.Nodes.Count == 0 && !node.Name.StartsWith("menu_"))
						{
							menu = BuildTreeViewContextMenu(TreeviewMenuType.SingleNode, "");
						}
						else if (_Admin)
						{
							menu = new NContextMenu();
							menu.ImageList = Globals.Images.Get(new[] { "platform" });
							menu.CommandClick += TreeView_ContextMenuCommandClick;
							menu.Commands.AddRange(new[] { BuildAdminEditMenu() });
							menu.Commands.AddRange(new[] { BuildAdminNewMenu() });
						}

						// The menu opens 50 pixels right of and 20 pixels below the node's
						// top-left corner, converted to screen coordinates. For example, a node at
						// (10, 40) puts the menu at tree point (60, 60).
						var r = node.ViewBounds;
						var p = new Point(r.X + 50, r.Y + 20);
						p = tree.PointToScreen(p);

						if(menu != null)
							menu.Show((Control)tree, p);
					}
					catch (Exception ex) { Globals.Message.Log(ex); }
				}
			}
			else if (e.Button == MouseButtons.Left)
			{
				//LEFT CLICK
				var tree = sender as cTreeView;
				if (tree != null)
				{
					try
					{
						//Get selected node
						var nodes = tree.SelectedNodes;
						NTreeNode node = null;

						if (nodes.Length != 1) return;
						node = nodes[0];

						// For a single tagged node, checks whether it is an unconfigured custom
						// indicator. That means a Function with that guid whose
						// LibraryFunctionName is "icustom" in any case and whose Configured value
						// is 0.
						if (node.Tag != null)
						{
							#region Configure Custom Indicators
							var guid = node.Tag.ToString();
							var IsCI = false;
							using (var dal = new PlatformDAL<Function>())
							{
								var f = dal.Table.Where(el => el.ElementGuid == guid).FirstOrDefault();
								if(f != null && f.LibraryFunctionName != null && f.LibraryFunctionName.ToLower() == "icustom" && f.Configured == 0)
								{
									IsCI = true;
								}
							}

							if (IsCI)
							{
								var tTitle = _T("Configure ") + node.Text + " ?";
								var tContent = _T("The Custom Indicator") + " <b>" + node.Text + "</b> " + _T("must be configured. Do you want to configure") + " <b>" + node.Text + "</b> " + _T("now") + "?";

								var dialog = new form_TaskDialog(tTitle, tContent, 400, null);
								var result = dialog.Show();
								// 6 is the value of DialogResult.Yes; any other answer leaves the
								// indicator unconfigured.
								if (6 == result)
								{
									// CfgElement takes a diagram node, so a TableNode that is
									// never placed in a diagram carries the caption and a TagType
									// with the element guid. The Name "forceNoClone" is passed as
									// it stands.
									var fakeNode = new MindFusion.Diagramming.TableNode();
									fakeNode.Caption = node.Text;
									fakeNode.Tag = new TagType { ElementGuid = node.Tag.ToString(), Value="function", Name="forceNoClone" };

									Classes.Node.Configure.CfgElement(fakeNode);
								}
							}
							#endregion
						}
                    }
					catch (Exception ex) { Globals.Message.Log(ex); }
				}
			}
		}

        /// <summary>
        /// Puts an expander back into its Normal state when its animation ends; other senders are
        /// ignored.
        /// </summary>
        public static void tree_Expander_AnimationEnd(object sender, EventArgs e)
		{
			if (sender is NExpander) (sender as NExpander).State = ExpanderState.Normal;
		}

		/// <summary>
		/// Dispatches on the command's Tag string. The node actions read LastSelectedTreeNode.Tag
		/// as the element guid, so they rely on tree_MouseClick having set it for this menu. Tags
		/// not listed here, such as the system commands from GetSystemFolderMenu, go to
		/// LoadElements.
		/// </summary>
		private static void TreeView_ContextMenuCommandClick(object sender, CommandEventArgs e)
		{
			if(e.Command != null)
			{
				switch (e.Command.Properties.Tag.ToString())
				{
					case "reload indicators": LoadCustomIndicators(); break;
					case "change folder": ChangePreference(); break;
					case "add to favorites": AddToFavorites(LastSelectedTreeNode.Tag.ToString()); break;
					case "find all references":
						GetReferences(LastSelectedTreeNode.Tag.ToString());
						break;
                    case "delete": Delete(LastSelectedTreeNode.Tag.ToString()); break;
					case "cfg-ci": CfgCI(LastSelectedTreeNode.Tag.ToString()); break;
					case "import-idf": ImportIdf(LastSelectedTreeNode.Tag.ToString()); break;
					case "export": Export(LastSelectedTreeNode.Tag.ToString()); break;
					case "reload": ReLoad(LastSelectedTreeNode.Tag.ToString()); break;
					case "EditPlatform": EditPlatform(LastSelectedTreeNode.Tag.ToString()); break;
					// Creates a new function with an empty guid; EditPlatform also passes an empty
					// guid when the node Tag has no '-'.
					case "NewFunction": Classes.Node.Configure.CfgFunction("", _Admin, true); break;
					default:
						LoadElements(e);
						break;
				}
			}
		}

		/// <summary>
		/// Loads one system's elements into the selected folder's tree. A Tag "N:G" yields system
		/// guid G, and the folder's Tag is the type prefix. Every Element of system G whose Type
		/// starts with that prefix is added through TreeUtil.AddTreeNode with its name, guid and
		/// display infos.
		/// </summary>
		private static void LoadElements(CommandEventArgs commandEventArgs)
        {
            var split = commandEventArgs.Command.Properties.Tag.ToString().Split(':');
            if (split.Count() > 1) //make sure there are two strings in there like the menu_ and the guid
            {
				var systemGuid = split[1].Trim();
				var tree = LastSelectedTreeNode.TreeView;
				var type = LastSelectedTreeNode.Tag.ToString().Trim();

				using (var dal =new PlatformDAL<Element>())
				{
					var elements = dal.Table.Where(e => e.SystemGuid == systemGuid && e.Type.StartsWith(type)).ToList();

					foreach (var element in elements)
						TreeUtil.AddTreeNode(element.Name, element.ElementGuid, element.DisplayInfoes, ref tree);
				}
			}
		}

		/// <summary>
		/// Reloads custom indicators from the folder stored under the "Custom Indicator" option.
		/// With prompt set, the user must answer Yes (6) first; ChangePreference passes false to
		/// skip the question. The loaded functions are added to the first toolbox tree whose
		/// control Tag ends in "function".
		/// </summary>
		private static void LoadCustomIndicators(bool prompt = true)
		{
			var root = new Options().GetValue("Custom Indicator");

			var cont = true;
			if (prompt)
			{
				var strMsg = "<font face='Tahoma' color='black' size='10'>" + _T("Reload Custom Indicators from:") + " <br><b>" + root + "?</b></br><br><br>" + _T("(To change the custom indicator folder, go to") + " Configure->Platform.)</br></br></font>";
				var dialog = new NTaskDialog();
				dialog.PreferredWidth = 400;
				dialog.Title = _T("Reload Custom Indicators?");
				dialog.PredefinedButtons = TaskDialogButtons.Yes | TaskDialogButtons.Cancel;
				dialog.DisplayPosition = TaskDialogDisplayPosition.ParentCenter;
				dialog.Content.Text = strMsg;
				var result = dialog.Show();
				cont = (6 == result ? true : false);
			}
			if (cont)
			{
                var cCI = new CustomIndicators();

				var funcs = cCI.LoadAll(root);

				NTreeViewEx tree = FormFactory.ToolBoxTreeviews.Where(t => ((Control)t).Tag.ToString().EndsWith("function")).FirstOrDefault();
				// The existing nodes are cleared only when the first selected node is the Custom
				// Indicators folder; otherwise the new nodes are added without clearing.
				if (tree.SelectedNodes.Count() > 0 && ((NLightUIItem)tree.SelectedNodes[0]).Name.EndsWith("Custom Indicators"))
				{
					tree.SelectedNodes[0].Nodes.Clear();
				}

				foreach (var func in funcs)
				{
					// Each display info is converted with DisplayInfo.Set(x, false). The
					// name-value pair named "icustom" is passed with its value as it stands.
					TreeUtil.AddTreeNode(func.Name, func.ElementGuid, func.DisplayInfoes.ToList().ConvertAll(x => new DisplayInfo().Set(x,false)),
						ref tree, new dtoNVP { Name = "icustom", Value = "forceUserToCongfigure" });
				}
			}
		}
        static void treeview_DoubleClick(object sender, EventArgs e)
		{
		}
        #endregion

        #region Functions
        /// <summary>
        /// Shows only the option named "custom indicator", compared case-insensitively, for
        /// editing. On OK the changes are saved before LoadCustomIndicators(false) reloads from the
        /// new folder without asking.
        /// </summary>
        private static void ChangePreference(string value = "")
		{
			var options = new Options();

			var dialog = new form_Option(options.GetAll().Where(o => o.Name.ToLower() == "custom indicator").ToList());
			var dr = dialog.ShowDialog();
			if (dr == DialogResult.OK)
			{
				options.Save(dialog.ChangedOptions);
				dialog.Dispose();
				LoadCustomIndicators(false);
			}
		}
		
		/// <summary>
		/// Copies an element into the Favorites system. The copy gets SystemGuid "0", SystemName
		/// "Favorites", a new guid, and one display info under the Favorites menu path of the tree
		/// for its kind. It is saved as a new row in the table for its kind and added to the
		/// toolbox tree whose Tag ends in its Type. Variables and functions are recognised by dto
		/// class; other elements are handled only when Type is "logic".
		/// </summary>
		private static void AddToFavorites(string guid)
		{
            dtoElement dtoE = Utils.GetElement(guid);
			if (dtoE != null)
			{
				if (dtoE is dtoVariable)
				{
					var dtoVar = dtoE as dtoVariable;
					dtoVar.SystemGuid = "0";
					dtoVar.SystemName = "Favorites";
					// A fresh guid makes the favorite a separate row rather than an update of the
					// element it came from.
					dtoVar.ElementGuid = Guid.NewGuid().ToString();

					// The source's display infos are dropped so the copy shows only under
					// Favorites, with DisplayOrder 1 and medium icon 0.
					dtoVar.DisplayInfoes.Clear();
					dtoVar.DisplayInfoes.Add(new dtoDisplayInfo
													{
														ElementGuid = dtoVar.ElementGuid,
														TreeviewName = "treeview-variable",
														TreeviewMenuPath = "Favorites",
														IconIndexMedium = 0,
														DisplayOrder = 1
													});

					using (var dal = new PlatformDAL<Variable>())
					{
						var v = new Variable().Set(dtoVar);
						dal.AddAndSave(v);
					}

					//Tree
					NTreeViewEx tree = FormFactory.ToolBoxTreeviews.Where(t => ((Control)t).Tag.ToString().EndsWith(dtoVar.Type)).FirstOrDefault();
					if (null != tree)
					{
						TreeUtil.AddTreeNode(dtoVar, ref tree);
					}
				}
				else if (dtoE is dtoFunction)
				{
					var dtoFunc = dtoE as dtoFunction;
					dtoFunc.SystemGuid = "0";
					dtoFunc.SystemName = "Favorites";
					dtoFunc.ElementGuid = Guid.NewGuid().ToString();

					dtoFunc.DisplayInfoes.Clear();
					dtoFunc.DisplayInfoes.Add(new dtoDisplayInfo
													{
														ElementGuid = dtoFunc.ElementGuid,
														TreeviewName = "treeview-function",
														TreeviewMenuPath = "Favorites",
														IconIndexMedium = 0,
														DisplayOrder = 1
													});

					using (var dalBLL = new PlatformDAL<Function>())
					{
						var v = new Function().Set(dtoFunc);
						dalBLL.AddAndSave(v);
					}

					//Tree
					NTreeViewEx tree = FormFactory.ToolBoxTreeviews.Where(t => ((Control)t).Tag.ToString().EndsWith(dtoFunc.Type)).FirstOrDefault();
					if (null != tree) 
					{
						TreeUtil.AddTreeNode(dtoFunc, ref tree);
					}
				}
				else if (dtoE.Type == "logic")
				{
					dtoE.SystemGuid = "0";
					dtoE.SystemName = "Favorites";
					dtoE.ElementGuid = Guid.NewGuid().ToString();

					dtoE.DisplayInfoes.Clear();
					dtoE.DisplayInfoes.Add(new dtoDisplayInfo
													{
														ElementGuid = dtoE.ElementGuid,
														TreeviewName = "treeview-logic",
														TreeviewMenuPath = "Favorites",
														IconIndexMedium = 0,
														DisplayOrder = 1
													});

					using (var dal = new PlatformDAL<Element>())
					{
						var v = new Element().Set(dtoE);
						dal.AddAndSave(v);
					}

					//Tree
					NTreeViewEx tree = FormFactory.ToolBoxTreeviews.Where(t => ((Control)t).Tag.ToString().EndsWith(dtoE.Type)).FirstOrDefault();
					if (null != tree)
					{
						TreeUtil.AddTreeNode(dtoE, ref tree);
					}
				}
			}
		}

		/// <summary>
		/// Asks for confirmation, then deletes according to the element's Type. Variables are
		/// removed from the Variable table and logic from the Element table. Function kinds are
		/// removed from the Function table, along with Variable rows whose FunctionParameterGuid is
		/// the guid and Dependency rows for the guid. Each table uses its own context and saves
		/// separately, so a failure partway leaves earlier removals saved.
		/// </summary>
		private static void Delete(string guid)
		{
			try
			{
				dtoElement dtoE = null;

				using (var dal = new PlatformDAL<Element>())
				{
					var e = dal.Table.Where(el => el.ElementGuid == guid).FirstOrDefault();
					if (e != null)
						dtoE = new dtoElement("").Set(e);
				}

				if (dtoE != null)
				{
					var strMsg = _T("Are you sure you want to delete") + " <b>" + dtoE.Name + "</b>?";
					var dialog = new form_TaskDialog(_T("Delete Element") + " " + dtoE.Name, strMsg, 400, null);
					var treenodeDeleted = false;
					var result = dialog.Show();

					if (6 == result)
					{
						// Types are compared in lower case. A type not listed here deletes nothing
						// and leaves the tree node in place.
						switch (dtoE.Type.ToLower())
						{
							#region Variable
							case "variable":
								using (var dalV = new PlatformDAL<Variable>())
								{
									var v = dalV.Table.Where(el => el.ElementGuid == guid).FirstOrDefault();
									if (v != null)
									{
										dalV.Table.Remove(v);
										dalV.SaveChanges();
										treenodeDeleted = true;
									}
								}
								break;
							#endregion Variable

							#region Logic
							case "logic":
								using (var dalL = new PlatformDAL<Element>())
								{
									var e = dalL.Table.Where(v => v.ElementGuid == guid).FirstOrDefault();
									if (e != null)
									{
										dalL.Table.Remove(e);
										dalL.SaveChanges();
										treenodeDeleted = true;
									}
								}
								break;
							#endregion Logic

							#region Function
							case "system":
							case "function":
							case "function-drawing":
							case "function-mql":
							case "function-platform":
							case "function-icustom":

								//Remove from Function table
								using (var dalF = new PlatformDAL<Function>())
								{
									var f = dalF.Table.Where(el => el.ElementGuid == guid).FirstOrDefault();
									if (f != null)
									{
										dalF.Table.Remove(f);
										dalF.SaveChanges();
										treenodeDeleted = true;
									}
								}

								//Remove from variable table, if exists
								using (var dalV = new PlatformDAL<Variable>())
								{
									var v = dalV.Table.Where(el => el.FunctionParameterGuid == guid).ToList();
									if (v != null)
									{
										dalV.Table.RemoveRange(v);
										dalV.SaveChanges();
									}
								}

								//Remove from dependency table
								using (var dalD = new PlatformDAL<Dependency>())
								{
                                    var d = dalD.Table.Where(el => el.ElementGuid == guid).ToList();
									if (d != null)
									{
										dalD.Table.RemoveRange(d);
										dalD.SaveChanges();
									}
								}
								break;
							#endregion Function
						}

						//Tree - remove
						if (treenodeDeleted)
						{
							var tree = LastSelectedTreeNode.TreeView;
							// The node is removed from the tree only when the main row was removed
							// and the node's parent is itself a tree node.
							if(LastSelectedTreeNode.Parent is NTreeNode)
							{
								(LastSelectedTreeNode.Parent as NTreeNode).Nodes.Remove(LastSelectedTreeNode);
							}
						}

					}
				}
			}
			catch (Exception ex) { Globals.Message.Log(ex); }
		}

        /// <summary>
        /// Opens configuration for a custom indicator. It passes a TableNode carrying the element's
        /// name and a TagType, as the left-click path does, but with Name "forceUserToCongfigure".
        /// </summary>
        private static void CfgCI(string guid)
		{
			using (var dal = new PlatformDAL<Element>())
			{
				var element = dal.Table.Where(el => el.ElementGuid == guid).FirstOrDefault();
				if (element != null)
				{
					var fakeNode = new MindFusion.Diagramming.TableNode();
					fakeNode.Caption = element.Name;
					fakeNode.Tag = new TagType { ElementGuid = element.ElementGuid, Value = "function", Name= "forceUserToCongfigure" };

					Classes.Node.Configure.CfgElement(fakeNode);
				}
			}
		}


		/// <summary>
		/// Lets the user pick a file, with "*.idf" as the first filter and all files as the second,
		/// and loads it with CustomIndicators.LoadFromIdfFile.
		/// </summary>
		private static void ImportIdf(string guid)
		{
			OpenFileDialog fd = new OpenFileDialog();

			fd.Title = _T("Import IDF");
			string strFileFilter = "*.idf";
			string strFilter = " IDF File (" + strFileFilter + ")|" + strFileFilter;
			strFilter += @"|All Files (*)|*.*";
			fd.Filter = strFilter;
			fd.FilterIndex = 1;
			fd.RestoreDirectory = true;

			if (fd.ShowDialog() == DialogResult.OK)
			{
				var cCI = new CustomIndicators();
				cCI.LoadFromIdfFile(fd.FileName);
			}
		}

		/// <summary>
		/// For function-type elements, builds an ExportData whose file name is Name + ".json" under
		/// Globals.Folder.Elements and shows it as pretty JSON for editing. On OK it reads the
		/// edited text back, saves the edited fields to the Function row, writes the function as
		/// JSON to the file and replaces its tree node. Cancel writes nothing, and other types do
		/// nothing.
		/// </summary>
		private static void Export(string guid)
		{
			try
			{
				dtoElement dtoE = null;
				using (var dal = new PlatformDAL<Element>())
				{
					var e = dal.Table.Where(el => el.ElementGuid == guid).FirstOrDefault();
					if (e != null)
						dtoE = new dtoElement("").Set(e);
				}

				if (dtoE != null)
				{
					switch (dtoE.Type.ToLower())
					{
						case "system":
						case "function":
						case "function-drawing":
						case "function-mql":
						case "function-platform":
						case "function-icustom":

							Function function = null;
							using (var dalF = new PlatformDAL<Function>())
							{
								function = dalF.Table.Where(el => el.ElementGuid == guid).FirstOrDefault();
							}
							if (function != null)
							{
								var export = new ExportData();
								export.FileName = Path.Combine(Globals.Folder.Elements, function.Name + ".json");
								export.AllowClone = function.AllowClone;
								// A null Author is exported as the text "author".
								export.Author = function.Author == null ? "author" : function.Author;
								export.Help = function.Comment;
								export.ReadOnly = function.ReadOnly;
								export.Version = function.Version;
								export.DisplayInfos = new List<ExportDisplayInfo>();
								foreach (var displayInfo in function.DisplayInfoes)
								{
									export.DisplayInfos.Add(new ExportDisplayInfo
															{
																ElementGuid = displayInfo.ElementGuid,
																TreeviewName = displayInfo.TreeviewName,
																TreeviewMenuPath = displayInfo.TreeviewMenuPath,
																DisplayOrder = displayInfo.DisplayOrder,
																IconIndexSmall = displayInfo.IconIndexSmall.GetValueOrDefault(),
																IconIndexMedium = displayInfo.IconIndexMedium.GetValueOrDefault(),
																IconIndexLarge = displayInfo.IconIndexLarge.GetValueOrDefault()
															});
								}

								var engine = new JsonEngine<ExportData>(export);

								var f = new form_MultiLineText(engine.PrettyJson, 800);
								if (f.ShowDialog() == DialogResult.OK)
								{
									//overwrite the export with any user edits
									export = engine.Load(f.Value);

									//save those edits too
									using (var dalF = new PlatformDAL<Function>())
									{
										// The row is read again in a new context so that this
										// context tracks and saves the changes.
										function = dalF.Table.Where(el => el.ElementGuid == guid).FirstOrDefault();
										function.Author = export.Author;
										function.Comment = export.Help;
										// The booleans are stored as 1 or 0 in the numeric columns
										// bReadOnly and bAllowClone.
										function.bReadOnly = (export.ReadOnly ? 1 : 0);
										function.bAllowClone = (export.AllowClone ? 1 : 0);
										function.Version = export.Version;
										// The display infos are replaced as a whole, and the new
										// ones take no ElementGuid from the JSON.
										function.DisplayInfoes.Clear();
										foreach (var displayInfo in export.DisplayInfos)
										{
											function.DisplayInfoes.Add(new DisplayInfo
												{
													TreeviewName = displayInfo.TreeviewName,
													TreeviewMenuPath = displayInfo.TreeviewMenuPath,
													DisplayOrder = displayInfo.DisplayOrder,
													IconIndexSmall = displayInfo.IconIndexSmall,
													IconIndexMedium = displayInfo.IconIndexMedium,
													IconIndexLarge = displayInfo.IconIndexLarge
												});
										}
										dalF.SaveChanges();
									}

									// The file receives the saved function's full dtoFunction
									// JSON, not the edited ExportData; the path comes from the
									// edited FileName.
									var dtoFunc = new dtoFunction(function, function.ElementGuid);
									var dtoEngine = new JsonEngine<dtoFunction>(dtoFunc);

									File.WriteAllText(export.FileName, dtoEngine.Json);
									Globals.Message.Log("JSON exported to:" + export.FileName);

									//update tree node
									NTreeViewEx tree = FormFactory.ToolBoxTreeviews.Where(t => ((Control)t).Tag.ToString().EndsWith("function")).FirstOrDefault();
									if (null != tree)
									{
										// The old node is removed and the function re-added so the
										// tree shows the new display infos.
										TreeUtil.RemoveFromTree(dtoE, ref tree);
										TreeUtil.AddTreeNode(dtoFunc, ref tree);
									}
								}
							}
							break;
					}
				}
			}
			catch (Exception ex) { Globals.Message.Log(ex); }
		}

		private static void ReLoad(string guid)
		{

		}

		/// <summary>
		/// A guid is expected to contain '-'. Any other Tag becomes an empty guid, so CfgFunction
		/// is called with "" as it is for a new function.
		/// </summary>
		private static void EditPlatform(string guid)
		{
			if (!guid.Contains("-"))
				guid = "";

			Classes.Node.Configure.CfgFunction(guid, _Admin, true);
		}
		/// <summary>
		/// Passes text through Globals.Text._T; the user-visible strings in this class go through
		/// it.
		/// </summary>
		static string _T(string text)
		{
			return Globals.Text._T(text);
		}
		/// <summary>
		/// Lists where an element is used by name: Variable rows whose Value equals the name, and
		/// Elements with a condition whose left or right operand equals the name. The search runs
		/// only when the element has both a name and a SystemGuid. Each line shows the searched
		/// guid, not the guid of the row that refers to it.
		/// </summary>
		private static void GetReferences(string guid)
		{
			var references = "";
			var str = ""; //name
			var guidSystem = "";

			try
			{
				using (var dal = new PlatformDAL<Element>())
				{
					var el = dal.Table.Where(v => v.ElementGuid == guid).FirstOrDefault();
					if (el != null)
					{
						str = el.Name;
						guidSystem = el.SystemGuid;
					}
				}

				if (!string.IsNullOrEmpty(str) && !string.IsNullOrEmpty(guidSystem))
				{
					var diagramView = Globals.Active.SystemDiagramView;

					using (var dal = new PlatformDAL<Variable>())
					{
						var list = dal.Table.Where(v => v.Value == str).ToList();
						foreach (var v in list)
						{
							references += "Variable " + v.Name + " => " + v.Value + " " + guid + Environment.NewLine;
						}
					}
					using (var dal = new PlatformDAL<Element>())
					{
						// For example, an element named "MA" matches a condition with LeftOperand
						// "MA". An element with several matching conditions is listed once.
						var list = dal.Table.Where(e => e.Conditions.Any(c => c.LeftOperand == str) || e.Conditions.Any(c => c.RightOperand == str)).ToList();
						foreach (var e in list)
						{
							references += "Logic " + e.Name + " => " + guid + Environment.NewLine;
						}
					}
				}
			}
			catch (Exception ex) { Globals.Message.Log(ex); }

			// When nothing is found, or the element was missing, the message says the name is not
			// referenced, and the name may be empty.
			if (references != "")
			{
				MessageBox.Show(references);
			}
			else
			{
				MessageBox.Show(str + _T(" is not referenced."));
			}
		}
		/// <summary>
		/// Loads the function's DrawingXml, decoded as ASCII, into a new Diagram and returns the
		/// ElementGuid of every node whose Tag is a TagType. With no matching function the diagram
		/// stays empty and the list is empty.
		/// </summary>
		static List<string> GetAllTableNodeGuids(string guid)
		{
			var diagram = new MindFusion.Diagramming.Diagram();

			using (var dal = new PlatformDAL<Function>())
			{
				var function = dal.Table.Where(v => v.ElementGuid == guid).FirstOrDefault();
				if (function != null)
				{
					diagram.LoadFromString(Encoding.ASCII.GetString(function.DrawingXml));
				}
			}

			var list = new List<string>();
			foreach (MindFusion.Diagramming.DiagramNode node in diagram.Nodes)
			{
				var tag = node.Tag as TagType;
				if (tag != null)
				{
					list.Add(tag.ElementGuid);
				}
			}
			return list;
		}
		#endregion

		#region Events
		//MAIN IDE EVENTS
		public static void MainIDE_Executed(object sender, CommandContextEventArgs e)
		{
			// The command name is the sender's ToString, replaced by its Tag when the sender is an
			// NCommandContext with a non-null Tag. Branches are tested in order and each one
			// returns. "button-configure" and any unmatched name reach the final if/else.
			var strCommand = sender.ToString();
			if (sender is NCommandContext)
			{
				var commandContext = sender as NCommandContext;
				if (commandContext.Properties.Tag != null)
					strCommand = commandContext.Properties.Tag.ToString();
			}
			#region  Configure Language Change
			if (strCommand == "button-language")
			{
				var dialog = new form_Language(Globals.Active.Culture);
				if (dialog.ShowDialog() == DialogResult.OK)
				{
					Globals.Active.Culture = dialog.DtoLanguage.Lang;
					// Only a sender of type CommandContext has its button text and image updated
					// to the chosen language.
					if (sender is CommandContext)
					{
						var cmd = sender as CommandContext;
						cmd.Properties.Text = dialog.FlagName;
						cmd.Properties.ImageIndex = new talvaRel.BLL.Language().GetIndex(dialog.DtoLanguage.Name);
						cmd.UpdateText();
					}
					// The restart message is used as both the title and the content of the dialog.
					var translate = _T("Restart DALSAFEN to apply all language settings");
					var tDialog = new form_TaskDialog(translate, translate, 400, TaskDialogButtons.OK);
					tDialog.Show();
				}
				return;
			}
			#endregion
			#region Metatrader Platform
			if (strCommand == "button-platform")
			{
				try
				{
					var options = new Options();
					var file = options.GetValue("platform");
					// The platform executable from options is started only if the file exists;
					// otherwise its path is logged.
					if (File.Exists(file))
					{
						vProcess.Run(file);
					}
					else
					{
						Globals.Message.Log("Platform not found:" + file);
					}
				}
				catch (Exception ex)
				{
					Globals.Message.Log(ex);
				}
				return;
			}
			#endregion
			#region Help
			if (strCommand == "help-contents" || strCommand == "help-support" || strCommand == "help-getting-started")
			{
			    Globals.Active.ShowHelp("");
				return;
			}
			if (strCommand == "help-about")
			{
			    MessageBox.Show(Globals.Text.ProductAndFolderName + ":  " + Utils.GetAppVersion());
			    return;
			}
			if (strCommand == "help-updates")
			{
			    return;
			}
			#endregion
			#region Editor
			if (strCommand == "button-editor")
			{
				try
				{
					var options = new Options();
					var file = options.GetValue("editor");
					if (File.Exists(file))
					{
						// The editor opens the selected system's file beside the platform
						// executable. For a platform in folder P and system S, that is P\S plus
						// the Mq4Properties extension. An empty argument is passed when no system
						// is selected, the platform is missing, or that file does not exist.
						var mq4 = "";

						if (Globals.Active.SelectedSystem != null)
						{
							var platform = options.GetValue("platform");
							if (File.Exists(platform))
							{
								platform = Path.GetDirectoryName(platform);
								mq4 = Path.Combine(platform, Globals.Active.SelectedSystem.Name + "." + new Engines.Mq4Properties().Extension);
								if (!File.Exists(mq4)) mq4 = "";
							}
						}
						vProcess.Run(file, mq4);
					}
					else
					{
						Globals.Message.Log("Editor not found:" + file);
					}
				}
				catch (Exception ex)
				{
					Globals.Message.Log(ex);
				}
				return;
			}
			#endregion
			#region Files
			if (strCommand == "file-open")
			{
				UxUtil.OpenSystemPrompt();
				return;
			}
			if (strCommand == "button-new" || strCommand == "file-new")
			{
                UxUtil.CreateNewSystem();
				return;
			}
			if (strCommand == "file-close")
			{
				Utilities.CloseSystem();
				return;
			}
			if (strCommand == "file-exit")
			{
				Utilities.ApplicationExit(null);
				return;
			}
			if (strCommand == "button-save" || strCommand == "file-save")
			{
				// Saves only when there is both a selected system and an active document;
				// otherwise the command does nothing.
				if (Globals.Active.SelectedSystem != null && Globals.Active.ActiveDocument != null)
				{
					DrawingUtil.SaveAll();
					Globals.Message.WriteStatus(_T("Saved") + " " + Globals.Active.ActiveDocument.Text);
				}
				return;
			}
			if (strCommand == "file-save-as")
			{
				return;
			}
			if (strCommand == "button-close-all")
			{
				Utilities.CloseSystem();
				return;
			}

			#endregion

			#region Edit Menus
			if (strCommand == "edit-copy")
			{
				return;
			}
			if (strCommand == "edit-cut")
			{
				return;
			}
			if (strCommand == "edit-paste")
			{
				return;
			}
			#endregion
			#region View Menu

			if (strCommand == "view-output")
			{
				// The output and task list panels are shown or hidden together, based on the
				// output panel's visibility.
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
				return;
			}
			if (strCommand == "view-properties")
			{
				if (Globals.Forms.PanelProperties.Visible)
				{
					Globals.Forms.PanelProperties.Close();
				}
				else
				{
					Globals.Forms.PanelProperties.Display();
				}
				return;
			}
			if (strCommand == "view-toolbox")
			{
				if (Globals.Forms.PanelToolBox.Visible)
				{
					Globals.Forms.PanelToolBox.Close();
				}
				else
				{
					Globals.Forms.PanelToolBox.Display();
				}
				return;
			}
			if (strCommand == "view-welcome")
			{
				// An open welcome document is activated instead of creating a second one.
				foreach (NUIDocument doc in Globals.Active.DocumentManager.Documents)
				{
					if (doc.Tag != null && doc.Tag is string && doc.Tag.ToString().ToLower() == "welcome")
					{
						Globals.Active.DocumentManager.ActiveDocument = doc;
						return;
					}
				}

				// The closed page must not be refreshed while the new one is added.
				Globals.Forms.Welcome = null;
				Globals.Forms.Welcome = new cWelcome(Globals.Active.DocumentManager, true);
				return;
			}
			#endregion

			#region Build
			if (strCommand == "button-build")
			{
				Build.Start();
				return;
			}
			#endregion
			#region Platform Administration
			// Every command starting with "admin-" opens the same record-set form; the wait cursor
			// covers only its construction.
			if (strCommand.StartsWith("admin-"))
			{
				try
				{
					var cursor = Cursor.Current;
					Cursor.Current = Cursors.WaitCursor;
					var form = new form_RecordSetBase();
					Cursor.Current = cursor;
					form.Show();
				}
				catch (Exception ex) { Globals.Message.Log(ex); }
				return;
			}
			#endregion

            // The options are saved after the dialog closes whatever its result, using what the
            // form reports in ChangedOptions.
            if (strCommand == "button-configure")
			{
				var cursor = Cursor.Current;
				Cursor.Current = Cursors.WaitCursor;
				var options = new Options();
				var form = new form_Option(options.GetAll());
				form.ShowDialog();
				options.Save(form.ChangedOptions);
				form.Dispose();
				Cursor.Current = cursor;
			}
			else
			{
				// An unmatched command shows its tag to the user and is logged with the sender.
				MessageBox.Show("tag=" + strCommand);
				var error = "Main event, not supported: " + sender;
				Globals.Message.Log(Globals.MessageType.None, error);
			}
		}

		public static void MainIDE_Recent(object sender, CommandContextEventArgs e)
		{

		}

		public static void StatusBar_PanelClick(object sender, StatusBarPanelClickEventArgs e)
		{
		}
		#endregion

		#region Event Handlers
		public static void m_PropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			if (s is SystemProperties)
			{
				var sprop = (SystemProperties)s;
			}
		}

		public static void PanelProperties_Closed(object sender, PanelEventArgs e)
		{
		}

		public static void DalsafenIDE_Resize(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// When ForceExit is set, the exit routine is skipped; otherwise it receives the closing
		/// event args.
		/// </summary>
		public static void DalsafenIDE_Exit(object sender, FormClosingEventArgs e)
		{
			if (Globals.Active.ForceExit) return;

			Utilities.ApplicationExit(e);
		}

		/// <summary>
		/// Requires an open system. The manager kind is the gallery item's label Tag with
		/// "manager-" removed and lower-cased; for example, "manager-Risk" gives "risk".
		/// </summary>
		public static void SystemManagerClick(object sender, NGalleryItemEventArgs e)
		{
			if(Globals.Active.SelectedSystem == null)
			{
				Globals.Message.Log(_T("A system must be open to configure a System Manager"));
				return;
			}

			Classes.Manager.Configure.CfgManager(Globals.Active.SelectedSystem, e.Item.Label.Tag.ToString().Replace("manager-","").ToLower());
		}
		#endregion
	}
}
