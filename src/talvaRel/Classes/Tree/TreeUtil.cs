/*
 * Builds and maintains a categorized Nevron tree: each element becomes a node named by its guid
 * and sits under a chain of category nodes whose names come from the element's display-info menu
 * paths. BuildMenuName turns a path prefix into a node name, GetParentNode finds or creates every
 * level of that path, and the AddTreeNode overloads call it before attaching the element node.
 * Lookups go by node name through GetNodesByName across the whole tree, so a name must stand for
 * one path or one guid. RemoveFromTree and DeleteMenu take nodes out again, and DeleteMenu
 * rebuilds a category name the same way BuildMenuName does.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Nevron.UI.WinForm.Controls;
using talvaRel.BLL;
using talvaRel.Model;

namespace talvaRel.Classes.Tree
{
    public static class TreeUtil
    {

        /// <summary>
        /// Prefix shared by every category node name; DeleteMenu only finds categories because it
        /// builds names with this same prefix.
        /// </summary>
        public static string menu = "menu_";

        /// <summary>
        /// Joins the first end entries of the path onto the prefix, each preceded by an underscore,
        /// so the prefix's own trailing underscore doubles the first separator: for ["A","B"] and
        /// end 2 the result is "menu__A_B", for end 1 it is "menu__A", and for end 0 it is just
        /// "menu_".
        /// </summary>
        public static string BuildMenuName(ArrayList list, int end)
        {
            var result = list.Count > 0 && string.IsNullOrEmpty(list[0] as string) ? menu : menu;
            var sep = "_";

            for (int index = 0; index < end; index++)
            {
                result += sep + list[index];
            }
            return result;
        }
        /// <summary>
        /// Returns the deepest category node for the path, creating any missing level; an empty
        /// path yields null, which callers take to mean there is no parent.
        /// </summary>
        public static NTreeNode GetParentNode(ArrayList list, ref NTreeViewEx treeview)
        {
            if (list.Count == 0)
            {
                return null;
            }
            // Fast path: when the full path already exists, no level needs checking or creating.
            var name = BuildMenuName(list, list.Count);
            var rnodes = treeview.Nodes.GetNodesByName(name, true);
            if (rnodes.Count >= 1)
            {
                return rnodes[0];
            }

            NTreeNode parentNode = null;
            // Walks prefixes from the root down, so ["A","B"] checks "menu__A" and then
            // "menu__A_B", reusing the first match at each level and otherwise creating a node
            // under the previous level or at the root.
            for (int index = 0; index < list.Count; index++)
            {
                name = BuildMenuName(list, index + 1);
                var nodes = treeview.Nodes.GetNodesByName(name, true);
                if (nodes.Count <= 0)
                {
                    NTreeNode node = new NTreeNode();
                    node.Name = name;
                    // The visible label is only this level's entry, while the full prefix name
                    // stays in Name and in the tooltip.
                    node.Text = list[index] as string;
                    node.ImageIndex = 0;
                    node.TooltipInfo.CaptionText = node.Name;
                    if (parentNode == null)
                    {
                        treeview.Nodes.Add(node);
                    }
                    else
                    {
                        parentNode.Nodes.Add(node);
                    }
                    parentNode = node;
                }
                else
                {
                    parentNode = nodes[0];
                }
            }
            return parentNode;
        }
        /// <summary>
        /// Same find-or-create walk for a cTreeView, except that new category nodes get an image
        /// looked up in the resources by the file name of ttype.ImageName without its extension.
        /// </summary>
        public static NTreeNode GetParentNode(TreeView ttype, ArrayList list, ref cTreeView treeview)
        {
            if (list.Count == 0)
            {
                return null;
            }
            var name = BuildMenuName(list, list.Count);
            var rnodes = treeview.Nodes.GetNodesByName(name, true);
            if (rnodes.Count >= 1)
            {
                return rnodes[0];
            }
            NTreeNode parentNode = null;
            for (int index = 0; index < list.Count; index++)
            {
                name = BuildMenuName(list, index + 1);
                var nodes = treeview.Nodes.GetNodesByName(name, true);
                if (nodes.Count <= 0)
                {
                    NTreeNode node = new NTreeNode();
                    node.Name = name;
                    node.Text = list[index] as string;
                    // A missing or non-icon resource throws here; the exception is logged and the
                    // node is still added without an image.
                    try
                    {
                        node.Image = ((System.Drawing.Icon)Resources.Images.ResourceManager.GetObject(Path.GetFileNameWithoutExtension(ttype.ImageName))).ToBitmap();
                    }
                    catch (Exception ex)
                    {
                        Globals.Message.Log(ex);
                    }
                    if (parentNode == null)
                    {
                        treeview.Nodes.Add(node);
                    }
                    else
                    {
                        parentNode.Nodes.Add(node);
                    }
                    parentNode = node;
                }
                else
                {
                    parentNode = nodes[0];
                }
            }
            return parentNode;
        }
        /// <summary>
        /// Adds a node for a DTO element under its category path, returning false only when the
        /// element has no display infos.
        /// </summary>
        public static bool AddTreeNode(dtoElement element, ref NTreeViewEx treeview)
        {
            var nodes = treeview.Nodes.GetNodesByName(element.ElementGuid, true);
            // An existing node is not duplicated; for a variable its label is refreshed to show
            // the current value, for example "Speed = 5".
            if (nodes.Count > 0)
            {
                if (element is dtoVariable)
                {
                    nodes[0].Text = element.Name + " = " + ((element as dtoVariable).Value);
                }
                return true;
            }
            ArrayList list = new ArrayList();
            if (element.DisplayInfoes == null || element.DisplayInfoes.Count == 0)
            {
                Globals.Message.Log(new Exception(element.Name + " no displayinfo"));
                return false;
            }
            // Each display info supplies one path level, in collection order.
            foreach (dtoDisplayInfo di in element.DisplayInfoes)
            {
                list.Add(di.TreeviewMenuPath);
            }

            var parentNode = GetParentNode(list, ref treeview);
            NTreeNode newNode = null;
            newNode = new NTreeNode();
            newNode.Name = element.ElementGuid;
            newNode.Text = element is dtoVariable ? element.Name + " = " + (element as dtoVariable).Value : element.Name;
            newNode.ImageIndex = Utilities.GetTreeViewIndex(element);
            // Tag and tooltip both hold the guid, so the node can be mapped back to its element.
            newNode.Tag = element.ElementGuid;
            newNode.TooltipInfo.CaptionText = element.ElementGuid;
            // A null parent leaves the new node unattached even though true is returned.
            if (parentNode != null)
            {
                parentNode.Nodes.Add(newNode);
            }
            return true;
        }
        /// <summary>
        /// Variant for model elements; the tag is a dtoTag carrying the guid plus an optional
        /// name/value pair from tagNvp, and its ToString becomes the tooltip.
        /// </summary>
        public static bool AddTreeNode(Element element, ref NTreeViewEx treeview, dtoNVP tagNvp = null)
        {
            var name = element.Name;
            var guid = element.ElementGuid;
            var infos = element.DisplayInfoes;
            if (treeview == null)
            {
                return false;
            }
            // A node with this guid anywhere in the tree counts as success, so repeated calls add
            // nothing.
            if (treeview.Nodes.GetNodesByName(guid, true).Count > 0)
            {
                return true;
            }
            ArrayList list = new ArrayList();
            foreach (var info in infos)
            {
                list.Add(info.TreeviewMenuPath);
            }

            var parentNode = GetParentNode(list, ref treeview);
            NTreeNode newNode = null;
            newNode = new NTreeNode();
            newNode.Name = guid;
            newNode.Text = name;
            newNode.ImageIndex = GetTreeViewIndex(element);
            var tag = new dtoTag { ElementGuid = guid };
            if (tagNvp != null)
            {
                tag.Name = tagNvp.Name;
                tag.Value = tagNvp.Value;
            }
            newNode.Tag = tag;
            newNode.TooltipInfo.CaptionText = tag.ToString();
            // With no display infos GetParentNode returns null, so the node is not attached.
            if (parentNode != null)
            {
                parentNode.Nodes.Add(newNode);
            }
            return true;
        }
        /// <summary>
        /// Picks an image-list index from the element's runtime type; a Function whose type matches
        /// none of the three strings falls through to the logic check and, failing that, to the
        /// default 8.
        /// </summary>
        public static int GetTreeViewIndex(Element element)
        {
            if (element is Variable)
            {
                // 4 variable
                return 4;
            }
            if (element is Function)
            {
                var func = element as Function;
                if (func.FunctionTypeType == "function-mql")
                {
                    //6 function-mql
                    return 6;
                }
                if (func.FunctionTypeType == "function-platform")
                {
                    //3 function-platform
                    return 3;
                }
                if (func.FunctionTypeType == "function-drawing")
                {
                    // 7 function-drawing
                    return 7;
                }
            }
            // The comparison is case-insensitive, so "Logic" and "LOGIC" also map here.
            if (element.Type.ToLower() == "logic")
            {
                //5 logic
                return 5;
            }
            return 8;
        }
        /// <summary>
        /// Variant taking the parts directly; the icon index is the first display info's
        /// IconIndexMedium, or 0 when there are none.
        /// </summary>
        public static bool AddTreeNode(string name, string guid, ICollection<DisplayInfo> displayInfoes, ref NTreeViewEx treeview, dtoNVP tagNvp = null)
        {
            if (treeview == null)
            {
                return false;
            }
            if (treeview.Nodes.GetNodesByName(guid, true).Count > 0)
            {
                return true;
            }
            ArrayList list = new ArrayList();
            foreach (var info in displayInfoes)
            {
                list.Add(info.TreeviewMenuPath);
            }

            var parentNode = GetParentNode(list, ref treeview);
            NTreeNode newNode = null;
            newNode = new NTreeNode();
            newNode.Name = guid;
            newNode.Text = name;
            // Reads .Value directly, so the first display info needs a medium icon index set.
            newNode.ImageIndex = displayInfoes != null && displayInfoes.Count > 0 ? displayInfoes.ElementAt(0).IconIndexMedium.Value : 0;
            var tag = new dtoTag { ElementGuid = guid };
            if (tagNvp != null)
            {
                tag.Name = tagNvp.Name;
                tag.Value = tagNvp.Value;
            }
            newNode.Tag = tag;
            newNode.TooltipInfo.CaptionText = tag.ToString();
            if (parentNode != null)
            {
                parentNode.Nodes.Add(newNode);
            }
            return true;
        }
        /// <summary>
        /// Removes every node named by the element's guid: a nested node is taken from its parent's
        /// collection, and a root-level node from the tree's own collection.
        /// </summary>
        public static void RemoveFromTree(dtoElement element, ref NTreeViewEx tree)
        {
            var nodes = tree.Nodes.GetNodesByName(element.ElementGuid, true);
            if (nodes.Count <= 0)
            {
                return;
            }
            for (int index = 0; index < nodes.Count; index++)
            {
                var node = nodes[index];
                var rnode = (NTreeNode)node.Parent;
                if (rnode != null)
                {
                    rnode.Nodes.Remove(node);
                    // if empty category remove
                    if (rnode.Nodes.Count == 0)
                    {
                        // Only the emptied category itself is pruned; an ancestor that becomes
                        // empty in turn stays, and a top-level category has no parent and is kept.
                        var rootNode = (NTreeNode)rnode.Parent;
                        if (rootNode != null)
                        {
                            rootNode.Nodes.Remove(rnode);
                        }
                    }
                }
                else
                {
                    // A root-level node has no parent collection, so it is found in the tree's
                    // top-level Nodes by comparing names.
                    for (int j = 0; j < tree.Nodes.Count; j++)
                    {
                        var n = tree.Nodes[j];
                        if (n.Name == element.ElementGuid)
                        {
                            tree.Nodes.Remove(n);
                        }
                    }
                }

            }
        }
        /// <summary>
        /// Removes a category directly below the tree's system folder; any exception is logged
        /// rather than thrown.
        /// </summary>
        public static void DeleteMenu(string menuname, ref NTreeViewEx tree)
        {
            try
            {
                // Built to match BuildMenuName over [folder, menuname], so folder "Vars" and menu
                // "X" give "menu__Vars_X"; only the first match is removed, and only when it has a
                // parent.
                var name = menu + "_" + GetSystemFolderName(tree) + "_" + menuname;
                var nodes = tree.Nodes.GetNodesByName(name, true);
                if (nodes.Count >= 1)
                {
                    var node = nodes[0];
                    if (node.Parent != null)
                    {
                        var treeNode = node.Parent as NTreeNode;
                        if (treeNode.Nodes.Contains(node))
                        {
                            treeNode.Nodes.Remove(node);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Globals.Message.Log(ex);
            }
        }

        /// <summary>
        /// Maps the tree's Tag text, by a case-insensitive suffix test, to the configured folder
        /// name, checking variable, function and logic in that order; any other tag yields an empty
        /// string.
        /// </summary>
        private static string GetSystemFolderName(NTreeViewEx tree)
        {
            if (tree.Tag.ToString().ToLower().EndsWith("variable"))
            {
                return Globals.TreeviewMenuNames.VariableMenu;
            }
            if (tree.Tag.ToString().ToLower().EndsWith("function"))
            {
                return Globals.TreeviewMenuNames.FunctionMenu;
            }
            if (tree.Tag.ToString().ToLower().EndsWith("logic"))
            {
                return Globals.TreeviewMenuNames.LogicMenu;
            }
            return "";
        }

        /// <summary>
        /// Passes text through the global translation helper.
        /// </summary>
        private static string _T(string text)
        {
            return Globals.Text._T(text);
        }
    }
}
