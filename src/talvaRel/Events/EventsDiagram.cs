/*
 * Static handlers for diagram and diagram-view events: node moves, selection, clicks, double
 * clicks and deletion, link editing, right clicks and toolbox drag-and-drop. A drop works out the
 * source control in the toolbox, reads the dragged item from shared UI state rather than from the
 * drag data, resolves a guid, type and name, and passes them to NodeFactory.Build at the drop
 * point in document coordinates. Several pieces of shared static state are kept here. m_LinkTable
 * maps each link to its segment rectangles and is rebuilt on node selection and at every drop. A
 * right click stores the last context location and diagram.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using talvaRel;


using System.Reflection;
using MindFusion.Diagramming;
using MindFusion.Diagramming.WinForms;

using Nevron.Collections;
using Nevron.Diagnostics.Win;
using Nevron.GraphicsCore;
using Nevron.Scripting;
using Nevron.Scripting.Win;
using Nevron.Scripting.Win.StandardAssemblies;
using Nevron.UI;
using Nevron.UI.Controls;
using Nevron.UI.Dialogs.Win;
using Nevron.UI.Win;
using Nevron.UI.WinForm.Controls;
using talvaRel.UX.Forms;
using talvaRel.Classes.Drawing;
using talvaRel.Classes.Node;
using talvaRel.BLL;
using talvaRel.Model;
using talvaRel.Classes.Tree;
using talvaRel.Engines;
using talvaRel.Classes;

using Nevron.UI.WinForm.Docking;


namespace talvaRel.Events
{
    /// <summary>
    /// Methods contained here relate specifically to the diagrams within the workspace
    /// (i.e.  DiagramDoubleClicked, DiagramMouseDown, etc.)
    /// </summary>
    public static class EventsDiagram
    {
        public static MindFusion.Diagramming.ShapeNode InEditMode = null;
        public static void Diagram_NodeMoved(object sender, NodeEventArgs e)
        {
            // A new Options object is read on every move. Only the exact value "false" turns off
            // link drawing; any other value keeps it on.
            if (new Options().GetValue("AutoDrawLinks") == "false")
            {
                return;
            }

            Drawing drawing = sender as Drawing;
            // Only the first selected node is considered, and drop links are drawn only when it is
            // a TableNode.
            if (drawing != null && drawing.Selection.Nodes.Count > 0)
            {
                if (drawing.Selection.Nodes[0] is MindFusion.Diagramming.TableNode)
                    NodeUtil.DrawDropLinks(drawing.Selection.Nodes[0] as MindFusion.Diagramming.TableNode, drawing);
            }
        }
         
        /// <summary>
        /// Clears and rebuilds m_LinkTable from the links of the active diagram view. Each link
        /// maps to an ArrayList holding one RectangleF per pair of consecutive control points. For
        /// example, a link with 3 control points gets 2 rectangles. A link with fewer than 2
        /// control points gets an empty list.
        /// </summary>
        static void SetLinkTable()
        {
            m_LinkTable.Clear();
            foreach (var link in Globals.Active.ActiveDiagramView.Diagram.Links)
            {
                ArrayList al = new ArrayList();

                if (link.ControlPoints.Count > 1)
                {
                    // The loop stops one short of Count so that i + 1 is always a valid index.
                    for (int i = 0; i < link.ControlPoints.Count - 1; i++)
                    {
                        PointF a = link.ControlPoints[i];
                        PointF b = link.ControlPoints[i + 1];

                        RectangleF r = GetLinkSegmentBounds(a, b);
                        al.Add(r);
                    }
                }
                m_LinkTable.Add(link, al);

            }
        }
        /// <summary>
        /// convert 2 points indicating a segment to a rectangle with width or height of 10.
        /// </summary>
        /// <param name="A"></param>
        /// <param name="B"></param>
        /// <returns></returns>
        public static RectangleF GetLinkSegmentBounds(PointF A, PointF B)
        {
            // The rectangle starts at A and is then adjusted. Vertical example: A(100,50),
            // B(100,20) gives X=95, Y=20, width 10, height 30. Horizontal example: A(10,40),
            // B(60,40) gives X=10, Y=35, width 50, height 10. A diagonal segment matches neither
            // branch and ends as a 10x10 box at A.
            RectangleF r = new Rectangle();
            r.X = A.X;
            r.Y = A.Y;
            // For a vertical segment, X is moved left by 5 so the 10-wide strip is centred on the
            // line.
            if (A.X == B.X)
            {
                r.Width = 10;
                r.X -= 5;
                // When A lies below B, the rectangle starts at B.Y so that its height stays
                // positive.
                if (A.Y > B.Y)
                {
                    r.Height = A.Y - B.Y;
                    r.Y = B.Y;
                }
                else
                {
                    r.Height = B.Y - A.Y;
                }
            }
            else if (A.Y == B.Y)
            {
                r.Height = 10;

                r.Y -= 5;
                // When A lies right of B, the rectangle starts at B.X so that its width stays
                // positive.
                if (A.X > B.X)
                {
                    r.Width = A.X - B.X;
                    r.X = B.X;
                }
                else
                {
                    r.Width = B.X - A.X;
                }

            }
            // A zero size is left by two coincident points, which take the vertical branch with
            // height 0, or by a diagonal segment. In those cases the size becomes 10.
            if (r.Height <= 0)
                r.Height = 10;
            if (r.Width <= 0)
                r.Width = 10;

            return r;

        }
        public static void Diagram_NodeSelected(object sender, NodeEventArgs e)
        {

            // The segment table is rebuilt on every selection, so it reflects the link layout at
            // that moment.
            SetLinkTable();


        }

        public static void Diagram_NodeTextEdited(object sender, EditNodeTextEventArgs e)
        {

        }
        /// <summary>
        /// handle button clicks on Node
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void Diagram_NodeClicked(object sender, NodeEventArgs e)
        {
            // The sender is registered with Globals.Forms before any type check, even when it is
            // not a Drawing.
            Globals.Forms.SetObject(sender);
            if (sender is Drawing)
            {
                Drawing drawing = sender as Drawing;
                if (drawing.Selection.Nodes.Count > 0)
                {
                    Diagram diagram = drawing.DiagramView.Diagram;

                    // Scans every diagram item for a ShapeNode under the click point. The first
                    // hit ends the handler, whether or not an action ran.
                    for (int i = 0; i < diagram.Items.Count; i++)
                    {
                        object item = diagram.Items[i]; //In case a null item is selected...
                        if (item is MindFusion.Diagramming.ShapeNode)
                        {
                            MindFusion.Diagramming.ShapeNode bt = (MindFusion.Diagramming.ShapeNode)item;

                            //diagram_ItemClicked finds "any items" so this ensures this button is being clicked.
                            Point p = new Point(Convert.ToInt32(e.MousePosition.X), Convert.ToInt32(e.MousePosition.Y));
                            // The mouse position is rounded to an integer Point before the hit
                            // test.
                            if (bt.ContainsPoint(p))
                            {
                                // Button actions apply to diagram.ActiveItem. If that item is not
                                // a TableNode, the click on the button is consumed with no action.
                                if (diagram.ActiveItem != null && diagram.ActiveItem is MindFusion.Diagramming.TableNode)
                                {
                                    TableNode node = (diagram.ActiveItem as MindFusion.Diagramming.TableNode);
                                    if (bt.Tag != null)
                                    {
                                        // The Tag is lowered before matching, so "CfgTag" and
                                        // "cfgtag" both select the configure action.
                                        switch (bt.Tag.ToString().ToLower())
                                        {
                                            case "cfgtag": //specifically defined in source code, no opportunity to override here
                                                //Configure along with with InEditMode control this action name.
                                                Configure.CfgElement(node);
                                                break;
                                            case "infotag":
                                                // Shows the method name joined directly to the tag
                                                // text.
                                                System.Windows.Forms.MessageBox.Show(System.Reflection.MethodBase.GetCurrentMethod().Name + bt.Tag.ToString());
                                                break;
                                            case "helptag":
                                                // Help is shown only when the node's Tag is a
                                                // TagType, and its Value is passed to ShowHelp.
                                                if (node.Tag != null && node.Tag is TagType)
                                                    Globals.Active.ShowHelp((node.Tag as TagType).Value);
                                                break;
                                            default:
                                                // Unrecognised tags are logged with the method name
                                                // and are otherwise ignored.
                                                Globals.Message.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + "unknown button");
                                                break;
                                        }
                                    }
                                }
                                return;
                            }
                        }
                        continue;
                    }
                }
            }
        }


        public static void Diagram_NodeDoubleClicked(object sender, NodeEventArgs e)
        {
            // The sender is registered before the type checks, as in the single-click handler.
            Globals.Forms.SetObject(sender);
            if (sender is Drawing)
            {
                Drawing drawing = sender as Drawing;
                DiagramItem item = drawing.ActiveItem;
                if (item != null && item is MindFusion.Diagramming.TableNode)
                {
                    MindFusion.Diagramming.TableNode node = (drawing.ActiveItem as MindFusion.Diagramming.TableNode);
                    // For the node captioned "start" (any case), the property grid shows the
                    // active document's Tag instead of the node itself.
                    if (node.CaptionPlainText.ToLower() == "start")
                    {
                        Globals.Forms.PPropertyGrid.Grid.SelectedObject = Globals.Active.ActiveDocument.Tag;
                    }
                    else
                    {
                        Globals.Forms.PPropertyGrid.Grid.SelectedObject = node;
                    }


                    // On Yes, an open tab whose Text exactly equals the node caption is activated
                    // and the handler returns. On No, or when no tab matches, the code goes on to
                    // open the function in a new tab.
                    form_TaskDialog form = new form_TaskDialog("title", "open function " + node.CaptionPlainText, 400);
                    if (form.Show() == (int)DialogResult.Yes)
                    {
                        foreach (NUIDocument doc in Globals.Active.DocumentManager.Documents)
                        {
                            if (doc.Text == node.CaptionPlainText)
                            {
                                Globals.Active.DocumentManager.ActiveDocument = doc;
                                return;
                            }
                        }

                    }

                    // The function is looked up by the node's TagType ElementGuid. A node without
                    // a TagType, or a guid with no Function row, opens nothing.
                    if (item.Tag != null && item.Tag is TagType)
                    {
                        string guid = (item.Tag as TagType).ElementGuid;
                        using (talvaRel.Model.PlatformDAL<talvaRel.Model.Function> fdb = new talvaRel.Model.PlatformDAL<Model.Function>())
                        {
                            var f = (from el in fdb.Table where el.ElementGuid == guid select el).FirstOrDefault();
                            if (f != null )
                            {
                                dtoFunction dFunction = new dtoFunction(f, f.ElementGuid);
                                DrawingTab tab = new DrawingTab(ref dFunction, false);
                                Globals.Active.DocumentManager.AddDocument(tab);
                            }
                        }
                    }
                }

            }


        }
        public static void Diagram_NodeDeleting(object sender, NodeValidationEventArgs e)
        {
            // Deleting the node captioned "start" (any case) is cancelled and logged. Every other
            // node is deleted normally.
            if (e.Node != null && e.Node is MindFusion.Diagramming.TableNode && ((e.Node as MindFusion.Diagramming.TableNode).CaptionPlainText.ToLower() == "start"))
            {

                Globals.Message.Log(Globals.MessageType.None, "Can not delete Start element.");
                e.Cancel = true;
                return;
            }
        }

        public static void Diagram_ContextMenuCommandClick(object sender, Nevron.UI.WinForm.Controls.CommandEventArgs e)
        {

        }

        public static void Diagram_LinkSelected(object sender, LinkEventArgs e)
        {
        }
        public static void Diagram_LinkDeselected(object sender, LinkEventArgs e)
        {
        }
        public static void Diagram_LinkDoubleClicked(object sender, LinkEventArgs e)
        {
            // The dialog starts with the current link text. On OK the text becomes form.Number and
            // the link's text style is set to FixedText.
            talvaRel.UX.Forms.form_link form = new talvaRel.UX.Forms.form_link(e.Link.Text);
            if (form.ShowDialog() == DialogResult.OK)
            {
                e.Link.Text = form.Number;
                e.Link.TextStyle = MindFusion.Diagramming.LinkTextStyle.FixedText;
            }
            form.Dispose();
        }
        /// <summary>
        /// button right clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void Diagramview_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Only right clicks on a DiagramView are recorded; other buttons and senders are
            // ignored.
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                if (sender is MindFusion.Diagramming.WinForms.DiagramView)
                {
                    MindFusion.Diagramming.WinForms.DiagramView d = sender as MindFusion.Diagramming.WinForms.DiagramView;
                    LastContextDiagram = d.Diagram;

                    // convert point within the client area of the DiagramControl
                    // to a point in document coordinates
                    PointF mp = d.ClientToDoc(d.PointToClient(Control.MousePosition));
                    LastContextMenuLocation = new Point(Convert.ToInt32(mp.X), Convert.ToInt32(mp.Y));
                }
            }
        }

        /// <summary>
        /// Holds the last right-click point in document coordinates, rounded to integers, together
        /// with the diagram it was on.
        /// </summary>
        public static Point LastContextMenuLocation;
        public static MindFusion.Diagramming.Diagram LastContextDiagram;

        /// <summary>
        /// The keys are diagram links and the values are ArrayLists of RectangleF segment bounds,
        /// filled by SetLinkTable.
        /// </summary>
        public static Hashtable m_LinkTable = new Hashtable();
        public static void Diagramview_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Move is always allowed, whatever the dragged data is.
            e.Effect = DragDropEffects.Move;
        }
        /// <summary>
        /// node dropped onto diagram canvas
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void Diagramview_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // The segment table is rebuilt before the node is built, on every drop.
            SetLinkTable();

            NTreeNode tn = null;
            NTreeViewEx atv = null;
            NGalleryPanel ngp = null;
            NGalleryItem sel = null;
            MindFusion.Diagramming.WinForms.DiagramView d = null;
            Point p;


            //get the information from node that is being dragged...
            //get the toolboxNavigation
            //look through its controls to find an active one.
            for (int i = 0; i < Globals.Forms.ToolBoxNavigationPane.ActiveBand.Controls.Count; i++)
            {
                // The first control in the active band that is a gallery panel, explorer bar or
                // tree view decides the drag source, and the scan stops there.
                var c = Globals.Forms.ToolBoxNavigationPane.ActiveBand.Controls[i];
                if (c is Nevron.UI.WinForm.Controls.NGalleryPanel)
                {
                    ngp = c as NGalleryPanel;
                    break;
                }
                else if (c is Nevron.UI.WinForm.Controls.NExplorerBar)
                {
                    Nevron.UI.WinForm.Controls.NExplorerBar eb = c as Nevron.UI.WinForm.Controls.NExplorerBar;

                    // An explorer bar without a Tag ends the scan with no tree view. Otherwise its
                    // Tag string picks the first tree view in FormFactory.ToolBoxTreeviews with
                    // the same Tag string, or null when none matches.
                    if (eb.Tag == null)
                        break;

                    //if it is of type toolboxNavigation, then we need to find which group is selected
                    //we will have stored that information in the group tag
                    atv = FormFactory.ToolBoxTreeviews.Where(t => t.Tag.ToString() == eb.Tag.ToString()).FirstOrDefault();
                    break;
                }
                else if (c is NTreeViewEx)
                {
                    atv = c as Nevron.UI.WinForm.Controls.NTreeViewEx;
                    break;
                }



            }
            if (ngp != null) //it is the galleryPanel
            {
                // A gallery drop uses the item stored in Globals.Forms.SelectedNewItem rather than
                // anything carried in the drag data.
                sel = Globals.Forms.SelectedNewItem;
            }


            // The drop point stays at (0,0) when the sender is not a DiagramView.
            p = new Point();
            if (sender is MindFusion.Diagramming.WinForms.DiagramView)
            {
                d = sender as MindFusion.Diagramming.WinForms.DiagramView;
                if (d == null)
                {
                    return;
                }

                // convert point within the client area of the DiagramControl
                // to a point in document coordinates
                PointF mp = d.ClientToDoc(d.PointToClient(Control.MousePosition));

                p = new Point(Convert.ToInt32(mp.X), Convert.ToInt32(mp.Y));

            }



            //get name of node frm treeivew node
            if (atv != null)
            {
                // The dragged tree item is taken as the tree view's focused item.
                tn = (atv.FocusedItem as NTreeNode);
            }

            // A tree item named with the "menu_" prefix, or with a null or blank Tag, is logged at
            // debug level and builds no node.
            if (tn != null && tn.Name != null)
            {
                if (tn.Name.StartsWith("menu_"))
                {
                    Globals.Message.Log(Globals.MessageType.Debug, "Do not build node for treeview menu:" + tn.Name);
                    return;
                }
                if (tn.Tag == null )
                {
                    Globals.Message.Log(Globals.MessageType.Debug, "No tag object for treeview item:" + tn.Text);
                    return;
                }
                else if (tn.Tag.ToString().Trim() == "")
                {
                    Globals.Message.Log(Globals.MessageType.Debug, "No tag value for treeview item:" + tn.Text);
                    return;
                }
            }


            string guid = "";
            string eType = "";
            string name = "";
            string dropFrom = "";

            // A tree item needs configuring when its Function row has LibraryFunctionName
            // "icustom" (any case) and Configured equal to 0. A missing row raises no prompt.
            if (tn != null && tn.Tag !=null)    //Treeview item
            {
                bool bConfigure = false;
                guid = tn.Tag.ToString();
                using (PlatformDAL<Function> fdb = new PlatformDAL<Function>())
                {
                    var f = (from el in fdb.Table where el.ElementGuid == guid select el).FirstOrDefault();
                    if (f != null)
                    {
                        bConfigure = false;
                        if(f.LibraryFunctionName !=null && f.LibraryFunctionName.ToLower()== "icustom")
                        {
                            if(f.Configured == (decimal)0)
                            {
                                bConfigure = true;
                            }
                        }
                    }
                }

                // On Yes, Configure.CfgElement runs on a temporary TableNode that carries the
                // item's guid, and the type and name are preset. On any other answer the drop is
                // abandoned. The tree-view branch below can still overwrite the preset type.
                if (bConfigure)
                {
                    string cap = _T("Configure") + " " + tn.Text + " ?" ;
                    string txt = _T("The Custom Indicator") + " <b>" + tn.Text + "</b> "  + _T("must be configured. Do you want to configure") + " <b>" + tn.Text + "</b> " + _T("now")+"?"  ;
                    form_TaskDialog form = new form_TaskDialog(cap, txt, 400);
                    if (form.Show() == (int)DialogResult.Yes)
                    {
                        Configure.CfgElement(new TableNode()
                        {
                            Caption = tn.Text,
                            Tag = new TagType()
                            {
                                ElementGuid = tn.Tag.ToString(),
                                Value = "function",
                                Name = "forceUserToCongfigure"
                            }
                        });
                        eType= "function";
                        name = tn.Text;
                    }
                    else
                    {
                        return;
                    }
                }
            }




            if (sel != null)  //selected XML object item
            {
                //unique
                dropFrom = "new";
                // The type is the label Tag lowered with "toolbox-new-" removed. For example,
                // "Toolbox-New-Function-Drawing" becomes "function-drawing". Each gallery drop
                // gets a fresh guid and the next free name for that type.
                eType = sel.Label.Tag.ToString().ToLower().Replace("toolbox-new-", "").Trim();
                name = talvaRel.BLL.Utils.GetNextName(eType);
                guid = Guid.NewGuid().ToString();

                // A new drawing function opens in its own DrawingTab. The previously active
                // document is then restored, because NodeFactory.Build below places the node in
                // whichever document is active.
                if (eType == "function-drawing")
                {
                    dtoFunction dFunction = new dtoFunction(guid, Globals.Active.SelectedSystem.Name);
                    dFunction.Name = name;
                    dFunction.Tag = new dtoTag();
                    dFunction.Type = "function-drawing";
                    dFunction.Version = "1.0";
                    dFunction.SystemGuid = Globals.Active.SelectedSystem.SystemGuid;
                    dFunction.bAllowClone = false;

                    
                    NUIDocument doc = Globals.Active.DocumentManager.ActiveDocument;
                    DrawingTab tab = new DrawingTab(ref dFunction, false);
                    Globals.Active.DocumentManager.AddDocument(tab);

                    Globals.Active.DocumentManager.ActiveDocument = doc;

                }


            }
            else            //treeview item
            {
                // The type starts from the tree view Tag with "toolbox-" removed, for example
                // "toolbox-operators" becomes "operators". It is then replaced by the Element
                // row's Type when such a row exists.
                dropFrom = "treeview";   //guid is set...

                //get the function name from the treeviewnode
                if (atv != null && atv.Tag != null && atv.Tag is string)
                {
                    eType = atv.Tag.ToString().ToLower().Replace("toolbox-", "").Trim();
                }
                if (tn != null)
                {

                    if (tn.Tag != null && tn.Tag is string)
                    {
                        guid = tn.Tag.ToString();
                        //protect against adding an operator to itself.
                        if (Globals.Active.DocumentManager.ActiveDocument != null && Globals.Active.DocumentManager.ActiveDocument.Tag.ToString() == guid)
                        {
                            String m = _T("Can not add a function to itself");
                            form_TaskDialog frm = new form_TaskDialog(m, m, 400, TaskDialogButtons.OK);
                            frm.Show();
                            frm.Dispose();
                            return;
                        }

                        using (PlatformDAL<Element> edb = new PlatformDAL<Element>())
                        {
                            var el = (from el2 in edb.Table where el2.ElementGuid == guid select el2).FirstOrDefault();
                            if (el != null)
                            {
                                //in the case where tn is a function, then tn.Tag contains the functionGuid,
                                //but not the function type - get it!
                                eType = el.Type;
                            }
                        }
                    }
                    // Types starting with "function" are narrowed further to the Function row's
                    // FunctionTypeType.
                    if (eType.StartsWith("function"))
                    {
                        using (PlatformDAL<Function> fdb = new PlatformDAL<Function>())
                        {
                            var fct = (from el2 in fdb.Table where el2.ElementGuid == guid select el2).FirstOrDefault();
                            if (fct != null)
                            {
                                eType = fct.FunctionTypeType;
                            }
                        }
                    }
                   

                    if (tn.Text != null)
                    {
                        name = tn.Text;
                    }

                }
            }
            // If the guid, type or name is still empty, the drop is logged with all three values
            // and no node is built.
            if (guid == "" || eType == "" || name == "")
            {
                Globals.Message.Log("node not defined. guid=" + guid + " etype=" + eType + " name=" + name);

                return;
            }
            // The node is built in the active document when it is a DrawingTab, or with null
            // otherwise, at point p and under the selected system's guid.
            NodeFactory.Build(name,eType, 
                dropFrom,
                Globals.Active.DocumentManager.ActiveDocument as DrawingTab, 
                p,
                guid, 
                Globals.Active.SelectedSystem.SystemGuid);

        }
        private static String _T(String text)
        {
            // Returns the display text that Globals.Text gives for the given text.
            return Globals.Text._T(text);
        }

    }
}
