/*
 * Tree view that uses the shared tree image list and can hide nodes whose text does not contain a
 * filter string, while keeping every ancestor of a match visible so the match stays reachable.
 * Both the search and the filter use case-insensitive substring tests on node text.
 */
using System;
using System.Collections.Generic;
using Nevron.UI.WinForm.Controls;

namespace talvaRel.Classes.Tree
{
    public class cTreeView : NTreeViewEx
    {
        public cTreeView()
        {
            this.ImageList = Globals.Images.TreeviewImageList;
        }

        /// <summary>
        /// Scans startNode and its following siblings; a non-matching node's subtree is searched
        /// from its first child, and the first match at this level is added to nodes and ends the
        /// scan, so a match's own descendants are not searched.
        /// </summary>
        private NTreeNode SearchEx(NTreeNode startNode, string text, ref List<NTreeNode> nodes)
        {
            NTreeNode retVal = null;
            while (startNode != null)
            {
                if (startNode.Text.ToLower().Contains(text.ToLower()))
                {
                    retVal = startNode;
                    nodes.Add(retVal);
                    break;
                }
                if (startNode.Nodes.Count > 0)
                {
                    retVal = SearchEx(startNode.Nodes[0], text, ref nodes);
                }
                startNode = startNode.NextSibling(true) as NTreeNode;
            }
            return retVal;
        }
        /// <summary>
        /// Passing clear as true makes every node visible; an empty text also matches every node.
        /// </summary>
        public void Filter(string text, bool clear = false)
        {
            foreach (NTreeNode node in Nodes)
            {
                FilterEx(node, text, clear);
            }
        }
        /// <summary>
        /// Each node is hidden before it is tested and before its subtree is visited, so ancestors
        /// that a later descendant match shows again are not hidden afterwards.
        /// </summary>
        private void FilterEx(NTreeNode startNode, string text, bool clear)
        {
            startNode.Visible = false;
            if (clear)
            {
                startNode.Visible = true;
            }
            else if (startNode.Text.ToLower().Contains(text.ToLower()))
            {
                startNode.Visible = true;
                List<NLightUIItem> parents = new List<NLightUIItem>();
                GetParentsEx(startNode, ref parents);
                foreach (var parent in parents)
                {
                    parent.Visible = true;
                }
            }
            // Each child is tested here and again as startNode in the recursive call, and both
            // tests give the same result.
            foreach (NTreeNode node in startNode.Nodes)
            {
                node.Visible = false;
                if (clear)
                {
                    node.Visible = true;
                }
                else if (node.Text.ToLower().Contains(text.ToLower()))
                {
                    node.Visible = true;
                    List<NLightUIItem> parents = new List<NLightUIItem>();
                    GetParentsEx(node as NTreeNode, ref parents);
                    foreach (var parent in parents)
                    {
                        parent.Visible = true;
                    }

                }
                FilterEx(node, text, clear);
            }
        }

        /// <summary>
        /// Collects ancestors nearest first, up to the root.
        /// </summary>
        private void GetParentsEx(NLightUIItem node, ref List<NLightUIItem> parents)
        {
            if (node != null && node.Parent != null)
            {
                parents.Add(node.Parent);
                GetParentsEx(node.Parent, ref parents);
            }
        }
    }
}
