/*
 * Static handlers with diagram, link, mouse and drag event signatures, sharing state through
 * public static fields. A right-click stores the target diagram and a document-space point, which
 * a later context-menu command uses to place a text or image node. A drop works out a guid, type
 * and name from the active toolbox band, either by creating a new function or loop document from a
 * gallery item or by looking up an existing element from a tree node, and then passes them to
 * NodeFactory.Build. Node selection and drops both rebuild a table of each link's segment
 * rectangles. Clicks and double-clicks on nodes branch on tag or caption strings to configure,
 * show help, edit text, replace an image or open a function document.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using MindFusion.Diagramming;
using Shell.Classes.Drawing;
using UI.Forms;
using Shell.Classes.Tree;
using Shell.Classes.Node;
using ShellInterface;

namespace Shell.Events
{
    public static class EventsDiagram
    {
        public static ShapeNode InEditMode = null;
        /// <summary>
        /// Keys are DiagramLink objects and values are ArrayLists of RectangleF segment bounds;
        /// SetLinkTable rebuilds it from scratch on node selection and on drop.
        /// </summary>
        public static Hashtable m_LinkTable = new Hashtable();
        /// <summary>
        /// build m_LinkTable to store unique link's status
        /// link is ControlPoints when change ControlPoints of some link
        /// change this Hashtable. collection of Links don't change 
        /// when change status of some link.
        /// </summary>
        private static void SetLinkTable()
        {
            // Cleared first because Hashtable.Add throws on a duplicate key, and every link is
            // added again below.
            m_LinkTable.Clear();

            // Reads the active diagram view rather than the event sender, so the table describes
            // whichever diagram is active when the handler runs.
            Diagram dia = Globals.Active.ActiveDiagramView.Diagram;
            foreach (DiagramLink link in dia.Links)
            { 
                ArrayList linkSegments = new ArrayList();
                // A link with fewer than two control points still gets an entry, holding an empty
                // list.
                if (link.ControlPoints.Count > 1)
                { 
                    // N control points give N-1 segments, so a link with 4 points yields 3
                    // rectangles.
                    for (int i = 0; i < link.ControlPoints.Count - 1; i++)
                    {
                        PointF pointA = link.ControlPoints[i];
                        PointF pointB = link.ControlPoints[i + 1];
                        RectangleF rect = GetLinkSegmentBounds(pointA, pointB);
                        linkSegments.Add(rect);
                    }
                }
                m_LinkTable.Add(link, linkSegments);
            }
        }
        // control points don't store a segment size
        // a segment is a rectangle formed by consecutive 
        // control points of link
        public static System.Drawing.RectangleF GetLinkSegmentBounds(
            PointF A, // link control point coordinates
            PointF B // link control point coordinates
        )
        {
            // Starts at A with zero size; only vertical and horizontal segments get a real extent
            // below, and anything else keeps this start.
            System.Drawing.RectangleF rect = new System.Drawing.Rectangle();
            rect.X = A.X;
            rect.Y = A.Y;
            // Example: A=(20,50), B=(20,30) gives X=15 and width 10, and since A.Y is greater than
            // B.Y the top moves to 30 with height 20.
            if (A.X == B.X) // vertical segment
            {
                rect.Width = 10;
                rect.X = rect.X - 5;
                if (A.Y > B.Y)
                {
                    rect.Height = A.Y - B.Y;
                    rect.Y = B.Y;
                }
                else rect.Height = B.Y - A.Y;
            }
            else if (A.Y == B.Y) // horizontal segment
            {
                // Same idea turned sideways: a band 10 units tall centered on the segment's Y,
                // spanning from the smaller X to the larger.
                rect.Height = 10;
                rect.Y = rect.Y-5;
                if (A.X > B.X)
                {
                    rect.Width = A.X - B.X;
                    rect.X = B.X;
                }
                else rect.Width = B.X - A.X;
            }
            // A zero-length segment takes the vertical branch and becomes a 10x10 square centered
            // horizontally on A; a diagonal segment matches neither branch and becomes a 10x10
            // square whose top-left corner is A.
            if (rect.Height <= 0) rect.Height = 10;
            if (rect.Width <= 0) rect.Width = 10;
            
            return rect;
        }

        public static void Diagram_NodeMoved(object sender, MindFusion.Diagramming.NodeEventArgs e)
        {
            // Returns only when the option value is exactly the string false; any other value,
            // including a different case, keeps auto-drawing on.
            if(Globals.Active.PlatformService.GetOptionValue("AutoDrawLinks")=="false") return;

            Drawing diag = (sender as Drawing);
            if (diag != null)
            {
                // Only the first selected node is checked, and drop links are redrawn only when it
                // is a TableNode.
                if (diag.Selection.Nodes.Count > 0 && diag.Selection.Nodes[0] is TableNode)
                {
                    TableNode tbl = (diag.Selection.Nodes[0] as TableNode);
                    NodeUtil.DrawDropLinks(tbl, diag);
                }
            }
        }
        public static void Diagram_NodeSelected(object sender, MindFusion.Diagramming.NodeEventArgs e)
        {
            // Rebuilds the link segment table so that m_LinkTable matches the links as they are at
            // selection time.
            SetLinkTable();
        }
        public static void Diagram_NodeTextEdited(object sender, MindFusion.Diagramming.EditNodeTextEventArgs e)
        {
        }

        public static void Diagram_NodeClicked(object sender, MindFusion.Diagramming.NodeEventArgs e)
        {
            // Runs before the type check, so SetObject receives the sender whatever its type.
            Globals.Forms.SetObject(sender);
            if (sender is Drawing)
            {
                Drawing diag = sender as Drawing;
                if (diag.Selection.Nodes.Count > 0)
                {
                    Diagram dia = diag.DiagramView.Diagram;
                    // Scans every diagram item for a ShapeNode under the click; the mouse position
                    // is rounded to an integer Point before the hit test.
                    for (int i = 0; i < dia.Items.Count; i++)
                    {
                        object o = (object)dia.Items[i];
                        if (o is ShapeNode)
                        {

                            ShapeNode imgNode = (ShapeNode)o;
                            Point pt = new System.Drawing.Point(Convert.ToInt32(e.MousePosition.X), Convert.ToInt32(e.MousePosition.Y));

                            if (imgNode.ContainsPoint(pt))
                            {
                                // The ShapeNode under the cursor acts as a button for the active
                                // TableNode, and its tag chooses the action.
                                if (dia.ActiveItem != null && dia.ActiveItem is TableNode)
                                {
                                    TableNode tbl = (dia.ActiveItem as TableNode);

                                    if (imgNode.Tag != null)
                                    {
                                        // The tag text is lowercased, so CfgTag and cfgtag reach
                                        // the same case.
                                        switch (imgNode.Tag.ToString().ToLower())
                                        {
                                            case "cfgtag":
                                                Classes.Node.Configure.CfgElement(Globals.Active.PlatformService, tbl);
                                                break;

                                            case "infotag":
                                                // Shows the method name joined directly to the tag
                                                // text.
                                                MessageBox.Show(MethodInfo.GetCurrentMethod().Name + imgNode.Tag.ToString());
                                                break;
                                            case "helptag":
                                                if (tbl.Tag != null && tbl.Tag is UxDto.uxDtoTagType)
                                                {
                                                    Globals.Active.ShowHelp((tbl.Tag as UxDto.uxDtoTagType).Value);
                                                }
                                                break;

                                            default:
                                                Globals.Message.Log(MethodInfo.GetCurrentMethod().Name + "unknown button");
                                                break;
                                        }
                                    }
                                    // Returns after the first ShapeNode containing the point while
                                    // a TableNode is active, even if that node has no tag, so at
                                    // most one action runs per click.
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }
        public static void Diagram_NodeDoubleClicked(object sender, MindFusion.Diagramming.NodeEventArgs e)
        {
            Globals.Forms.SetObject(sender);
            if (sender is Drawing)
            {
                // handle drawing
                Drawing diag = sender as Drawing;
                // A ShapeNode with a tag returns after its action; one without a tag falls through
                // to the TableNode check below.
                if (diag.ActiveItem != null && diag.ActiveItem is ShapeNode)
                {
                    ShapeNode Nod = (diag.ActiveItem as ShapeNode);
                    if (Nod.Tag != null)
                    {
                        // Lowercased and trimmed, so a tag of " Text " counts as text; any other
                        // tag does nothing but still returns.
                        string node_tag=Nod.Tag.ToString().ToLower().Trim();
                        if (node_tag == "text")
                        {
                            diag.DiagramView.BeginEdit(Nod);
                        }
                        else if (node_tag == "image")
                        {
                            string picture_filepath = Classes.Drawing.DrawingUtil.GetImageFilePath();
                            // A cancelled or blank path leaves the current image unchanged.
                            if (!string.IsNullOrWhiteSpace(picture_filepath)) Nod.Image = Image.FromFile(picture_filepath);
                        }
                        return;
                    }
                }

                // handle prefab node
                if (diag.ActiveItem != null && diag.ActiveItem is TableNode)
                {
                    // function in diagram
                    TableNode tbl = (diag.ActiveItem as TableNode);

                    // A node captioned start in any case shows the active document's Tag in the
                    // property grid; any other table node shows itself.
                    if (tbl.CaptionPlainText.ToLower() == "start")
                        Globals.Forms.PPropertyGrid.Grid.SelectedObject = Globals.Active.ActiveDocument.Tag;
                    else Globals.Forms.PPropertyGrid.Grid.SelectedObject = tbl;

                    form_TaskDialog td = new form_TaskDialog("title", "open function " + tbl.CaptionPlainText, 400, null);
                    // On Yes, an open document whose text equals the caption is activated and the
                    // method returns; a No answer, or no matching document, falls through to open
                    // a new tab.
                    if (td.Show() == (int)DialogResult.Yes)
                    {
                        foreach (NUIDocument doc in Globals.Active.DocumentManager.Documents)
                        {
                            if (doc.Text == tbl.CaptionPlainText)
                            {
                                Globals.Active.DocumentManager.ActiveDocument = doc;
                                return;
                            }
                        }
                    }

                    // Opens a new DrawingTab for the function found by the tag's ElementGuid;
                    // nothing opens when GetSystem returns null.
                    if (tbl.Tag != null && tbl.Tag is UxDto.uxDtoTagType)
                    {
                        string guid = (tbl.Tag as UxDto.uxDtoTagType).ElementGuid;
                        UxDto.uxDtoFunction func = Globals.Active.PlatformService.GetSystem(guid);
                        if (func != null) // on add to diagram
                        {
                            DrawingTab tabDraw = new DrawingTab(Globals.Active.PlatformService, ref func,false,true);
                            Globals.Active.DocumentManager.AddDocument(tabDraw);
                        }
                    }
                    return;
                }
            }
        }
        public static void Diagram_NodeDeleting(object sender, NodeValidationEventArgs e)
        {
            if (e.Node is TableNode)
            {
                TableNode tbl = (e.Node as TableNode);
                // Cancels deletion of the node captioned start, compared without case; every other
                // node deletes normally.
                if (tbl.CaptionPlainText.ToLower() == "start")
                {
                    Globals.Message.Log(Globals.MessageType.None, "Can not delete Start element.");
                    e.Cancel = true;
                }
                return;
            }
        }

        public static void Diagram_ContextMenuCommandClick(object sender, CommandEventArgs e)
        {
            try
            {
                // Depends on LastContextDiagram and LastContextMenuLocation from
                // Diagramview_MouseClick; before any right-click on a diagram view nothing happens
                // here.
                if (LastContextDiagram != null)
                {
                    // The command is compared in lowercase, so text and image are matched without
                    // regard to case.
                    if (e.Command.ToString().ToLower() == "text")
                    {
                        string txt = Globals.Text._T("Double-click to type here") + " ...";
                        // Passed by ref, so the drawing helper is able to replace the stored
                        // diagram reference.
                        DrawingUtil.DrawTextNode(ref LastContextDiagram, txt, LastContextMenuLocation);
                    }
                    else if (e.Command.ToString().ToLower() == "image")
                    {

                        string picture_filepath = DrawingUtil.GetImageFilePath();
                        // An image node is created only when a file path was chosen.
                        if (!string.IsNullOrWhiteSpace(picture_filepath))
                        {
                            string txt = Globals.Text._T("Double-click to reset image") + " ...";
                            DrawingUtil.DrawImageNode(ref LastContextDiagram, txt, LastContextMenuLocation,picture_filepath);
                        }
                    }
                    return;
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the drawing helpers are logged and not rethrown.
                Globals.Message.Log(ex);
            }   
        }
        public static void Diagram_LinkSelected(object sender, MindFusion.Diagramming.LinkEventArgs e)
        {
        }
        public static void Diagram_LinkDeselected(object sender, MindFusion.Diagramming.LinkEventArgs e)
        {
        }
        public static void Diagram_LinkDoubleClicked(object sender, MindFusion.Diagramming.LinkEventArgs e)
        {
            // The link's current text seeds the dialog; on OK the form's Number replaces it and is
            // centered on the link.
            form_link form = new form_link(Globals.Active.ShellService,Globals.Active.PlatformService,e.Link.Text);
            
            if (form.ShowDialog() == DialogResult.OK)
            {
                e.Link.Text = form.Number;
                e.Link.TextStyle = LinkTextStyle.Center;
            }
            // A form shown with ShowDialog is not disposed when it closes, so it is released here
            // whichever button was pressed.
            form.Dispose();
        }

        /// <summary>
        /// Written by Diagramview_MouseClick on a right-click and read by
        /// Diagram_ContextMenuCommandClick; the point is in document coordinates rounded to
        /// integers.
        /// </summary>
        public static Point LastContextMenuLocation;
        public static Diagram LastContextDiagram;
        public static void Diagramview_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                if (sender is MindFusion.Diagramming.WinForms.DiagramView)
                {
                    MindFusion.Diagramming.WinForms.DiagramView diag = sender as MindFusion.Diagramming.WinForms.DiagramView;
                    LastContextDiagram = diag.Diagram;
                    // The point given to the menu is the click location plus these sizes, so a
                    // click at (100,40) passes (350,190).
                    int w = 250; // width of context menu
                    int h = 150; // context menu height

                    System.Drawing.Point menuPoint = new System.Drawing.Point(e.Location.X + w, e.Location.Y + h);
                    System.Drawing.PointF pt = new System.Drawing.PointF();
                    System.Drawing.Point p = new System.Drawing.Point();

                    // Takes the current cursor position, converted to client and then to document
                    // coordinates, rather than e.Location, so the stored point is in the diagram's
                    // own units.
                    pt=diag.ClientToDoc(diag.PointToClient(Control.MousePosition));
                    LastContextMenuLocation=p= new System.Drawing.Point(Convert.ToInt32(pt.X),Convert.ToInt32(pt.Y));
                    NContextMenu menu = DrawingUtil.DiagramContextMenu;
                    menu.Show(menuPoint);
                }
            }
        }
        public static void Diagramview_DragOver(System.Object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Always reports Move, whatever the drag data is.
            e.Effect = DragDropEffects.Move;
        }
        public static void Diagramview_DragDrop(System.Object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Rebuilds the link segment table before the drop adds a node.
            SetLinkTable();

            NTreeViewEx ActiveGalleryTree = null;

            // get active gallery and active selected new tree node
            NGalleryPanel ActiveGalleryPanel = null;
            NGalleryItem ActiveGalleryNode = null;
           
            // Stops at the first gallery panel, explorer bar or tree view in the active band; an
            // explorer bar is mapped to the toolbox tree whose Tag string equals its own, and
            // stays null if none matches.
            for (int i = 0; i < Globals.Forms.ToolBoxNavigationPane.ActiveBand.Controls.Count; i++)
            {
                Control ctrl = Globals.Forms.ToolBoxNavigationPane.ActiveBand.Controls[i];
                if (ctrl is NGalleryPanel)
                {
                    ActiveGalleryPanel = ctrl as NGalleryPanel;
                    break;
                }
                else if (ctrl is NExplorerBar)
                {
                    NExplorerBar explorerBar = ctrl as NExplorerBar;    
                    if (explorerBar.Tag!=null)  ActiveGalleryTree = FormFactory.ToolBoxTreeviews.Where(
                            t => t.Tag.ToString() == explorerBar.Tag.ToString()).FirstOrDefault();
                    break;
                }
                else if (ctrl is NTreeViewEx)
                {
                    ActiveGalleryTree = ctrl as NTreeViewEx;
                    break;
                }
            }
            
            if (ActiveGalleryPanel != null)
            {
                // The gallery item comes from the selected new item, not from the drag data.
                ActiveGalleryNode = Globals.Forms.SelectedNewItem;
            }

            // DrawingPosition point
            Point p = new Point();
            PointF pt = new PointF();
            if (sender is MindFusion.Diagramming.WinForms.DiagramView)
            {
                MindFusion.Diagramming.WinForms.DiagramView diag = sender as MindFusion.Diagramming.WinForms.DiagramView;
                if (diag == null) return;

                // Drop position in document coordinates from the current cursor; if the sender is
                // not a DiagramView, p stays at (0,0).
                pt=diag.ClientToDoc(diag.PointToClient(Control.MousePosition));
                p = new Point(Convert.ToInt32(pt.X),Convert.ToInt32(pt.Y));
            }


            // get drop node
            NTreeNode node = null;
            // The tree's focused item is taken as the dragged node.
            if (ActiveGalleryTree!=null) node = (ActiveGalleryTree.FocusedItem as NTreeNode);

            if (node != null && node.Name != null)
            {

                // drop is menu
                if (node.Name.StartsWith("menu_"))
                {
                    Globals.Message.Log(Globals.MessageType.Debug, "Do not build node for treeview menu:" + node.Name);
                    return; // menu: no drop
                }

                // drop is function
                if (node.Tag==null)
                {
                    Globals.Message.Log(Globals.MessageType.Debug,"No tag object for treeview item:" + node.Text);
                    return;
                }

                if (string.IsNullOrWhiteSpace(node.Tag.ToString()))
                {
                    Globals.Message.Log(Globals.MessageType.Debug,"No tag value for treeview item:" + node.Text);
                    return;
                }
            }

            string ActiveGuid = "";
            string ActiveType = "";
            string ActiveName = "";
            string ActiveAction="";

            if (node!=null && node.Tag != null)
            {
                bool Configure = false;
                ActiveGuid = node.Tag.ToString();
                // check if Custom Indicator
                UxDto.uxDtoFunction selectedSystem = Globals.Active.PlatformService.GetSystem(ActiveGuid);
                // A function whose LibraryFunctionName is icustom in any case and is not yet
                // Configured must be configured before it is placed.
                if (selectedSystem != null)
                {
                    Configure = false;
                    if (selectedSystem.LibraryFunctionName != null)
                        if (selectedSystem.LibraryFunctionName.ToLower()=="icustom")
                            if (!selectedSystem.Configured)
                                Configure = true;
                } 
                // Declining abandons the drop; accepting calls CfgElement with a temporary
                // TableNode carrying the tree item's caption and guid, and presets type and name
                // to function and the item text.
                if (Configure)
                {
                    string msg = _T("Configure") + " " + node.Text + " ?";
                    string msg_detail = _T("The Custom Indicator") + " <b>" + node.Text + "</b> " + _T("must be configured. Do you want to configure") + " <b>" + node.Text + "</b> " + _T("now") + "?";
                    form_TaskDialog td = new form_TaskDialog(msg, msg_detail, 400, null);
                    int result = td.Show();
                    if (result == (int)DialogResult.Yes)
                    {
                        Classes.Node.Configure.CfgElement(Globals.Active.PlatformService, new MindFusion.Diagramming.TableNode() { Caption = node.Text, Tag = new UxDto.uxDtoTagType() { ElementGuid = node.Tag.ToString(), Value = "function", Name = "forceUserToCongfigure" } });
                        ActiveType = "function";
                        ActiveName = node.Text;
                    }
                    else return;
                }
            }
            if (ActiveGalleryNode != null)
            {
                // dropped from gallery
                ActiveAction = "new";
                // from gallery new toolbox item
                ActiveType = (ActiveGalleryNode.Label.Tag.ToString()).ToLower().Replace("toolbox-new-", "").Trim();
                ActiveName = Globals.Active.PlatformService.GetNextName(ActiveType);
                // A gallery drop always gets a fresh name from GetNextName and a new guid,
                // replacing any value set above.
                ActiveGuid = Guid.NewGuid().ToString(); 

                // For function-drawing a new function record is built and opened in its own
                // DrawingTab before the node is placed.
                if(ActiveType=="function-drawing")
                {
                    UxDto.uxDtoFunction func = new UxDto.uxDtoFunction()
                    {
                        Name = ActiveName,
                        ElementGuid = ActiveGuid,
                        SystemName = Globals.Active.SelectedSystem.Name,
                        SystemGuid = Globals.Active.SelectedSystem.ElementGuid,
                        Type = "function-drawing",
                        Version = "1.0",
                        bReadOnly = false,
                        Comment = ActiveName + " " + Globals.Active.SelectedSystem.Name + " " + ActiveGuid,
                        TimeStamp = System.DateTime.Now.ToString(),
                        bAllowClone = false,
                        ToolTip = ActiveName + " " + Globals.Active.SelectedSystem.Name + " " + ActiveGuid,
                        Author = "user",

                        Platform = Globals.Active.PlatformService.GetPlatform(),
                        Offset = new UxDto.uxDtoOffset() { ElementGuid = ActiveGuid },

                        Tag = new UxDto.uxDtoTag() { ElementGuid = ActiveGuid },
                        Dependencies = new List<UxDto.uxDtoDependency>(),
                        DisplayInfoes = new List<UxDto.uxDtoDisplayInfo>(),
                        Messages = new List<UxDto.uxDtoMessage>(),
                        NVPs = new List<UxDto.uxDtoNVP>(),
                        Managers = new List<UxDto.uxDtoManager>(),
                        Conditions = new List<UxDto.uxDtoCondition>(),

                        // type specfic values
                        ReturnType = "int",
                        bEntryPoint = false,
                        Parameters = new List<UxDto.uxDtoVariable>()

                    };
                    UxDto.uxDtoFunction sys = func;

                    NUIDocument parent = Globals.Active.DocumentManager.ActiveDocument;

                    DrawingTab tab_draw = new DrawingTab(Globals.Active.PlatformService, ref sys, false,true);
                    Globals.Active.DocumentManager.AddDocument(tab_draw);
                    // The previous document is made active again so that NodeFactory.Build below
                    // targets the diagram that received the drop, not the new tab.
                    Globals.Active.DocumentManager.ActiveDocument = parent;
                }
                else if(ActiveType=="loop")
                {

                    // Same steps as the function case, but the record's Type is loop-drawing while
                    // ActiveType stays loop, and DrawingTab is built without the last flag.
                    UxDto.uxDtoLoop lp = new UxDto.uxDtoLoop(Globals.Active.SelectedSystem.Name, "")
                    {
                        Name = ActiveName,
                        ElementGuid = ActiveGuid,
                        SystemName = Globals.Active.SelectedSystem.Name,
                        SystemGuid = Globals.Active.SelectedSystem.ElementGuid,
                        Type = "loop-drawing",
                        Version = "1.0",
                        bReadOnly = false,
                        Comment = ActiveName + " " + Globals.Active.SelectedSystem.Name + " " + ActiveGuid,
                        TimeStamp = System.DateTime.Now.ToString(),
                        bAllowClone = false,
                        ToolTip = ActiveName + " " + Globals.Active.SelectedSystem.Name + " " + ActiveGuid,
                        Author = "user",

                        Platform = Globals.Active.PlatformService.GetPlatform(),
                        Offset = new UxDto.uxDtoOffset() { ElementGuid = ActiveGuid },

                        Tag = new UxDto.uxDtoTag() { ElementGuid = ActiveGuid },
                        Dependencies = new List<UxDto.uxDtoDependency>(),
                        DisplayInfoes = new List<UxDto.uxDtoDisplayInfo>(),
                        Messages = new List<UxDto.uxDtoMessage>(),
                        NVPs = new List<UxDto.uxDtoNVP>(),
                        Managers = new List<UxDto.uxDtoManager>(),
                        Conditions = new List<UxDto.uxDtoCondition>(),

                        // type specfic values
                        FunctionTypeType = "loop",
                        CodeType = "loop",
                        Parameters = new List<UxDto.uxDtoVariable>()
                    };
                    UxDto.uxDtoLoop sys = lp;
                    NUIDocument parent = Globals.Active.DocumentManager.ActiveDocument;
                    DrawingTab tab_draw = new DrawingTab(Globals.Active.PlatformService, ref sys, false);
                    Globals.Active.DocumentManager.AddDocument(tab_draw);
                    Globals.Active.DocumentManager.ActiveDocument = parent;
                }
            }
            else
            {
                // dropped from treeview
                ActiveAction = "treeview";
                // The tree's Tag gives the default type with the toolbox- prefix removed, so
                // Toolbox-Functions becomes functions.
                if(ActiveGalleryTree!=null)
                    if (ActiveGalleryTree.Tag != null && ActiveGalleryTree.Tag is string)
                        ActiveType=(ActiveGalleryTree.Tag.ToString()).ToLower().Replace("toolbox-", "").Trim();   // explorer bar
                if (node != null)
                {
                    if (node.Tag != null && node.Tag is string)
                    {
                        ActiveGuid = node.Tag.ToString();

                        // check for system function
                        if (Globals.Active.DocumentManager.ActiveDocument != null)
                        {
                            // Refuses the drop when the active document's Tag equals the dropped
                            // guid, that is, a function being placed inside itself.
                            if (Globals.Active.DocumentManager.ActiveDocument.Tag.ToString() == ActiveGuid) // same id
                            {
                                string msg = _T("Can not add a function to itself");
                                form_TaskDialog td = new form_TaskDialog(msg, msg, 400, new TaskDialogButtons[] { TaskDialogButtons.OK });
                                td.Show();
                                td.Dispose();
                                return;
                            }
                        }

                        UxDto.uxDtoElement dropped_element = Globals.Active.PlatformService.GetUxElement(ActiveGuid);
                        // A known element's own Type overrides the type taken from the tree.
                        if (dropped_element != null) ActiveType = dropped_element.Type;    // tree
                    }
                    if (ActiveType.StartsWith("function"))
                    {
                        // nothing in dropped_element.type and system is loaded
                        UxDto.uxDtoFunction dropped_element = Globals.Active.PlatformService.GetSystem(ActiveGuid);
                        // For any type starting with function, the system's FunctionTypeType
                        // replaces it when GetSystem finds a record.
                        if (dropped_element != null) ActiveType = dropped_element.FunctionTypeType;    // tree
                    }
                    if (node.Text != null) ActiveName = node.Text;  
                }
            }

            // All three values must be non-empty; a gallery drop always fills them, while a tree
            // drop stops here when, for example, its item has no text or no type was found.
            if (ActiveGuid == "" || ActiveType == "" || ActiveName == "")
            {
                Globals.Message.Log("node not defined. guid=" + ActiveGuid + " etype=" + ActiveType + " name=" + ActiveName);
                return;
            }
            
            // Builds the node in the active document, cast to DrawingTab, at the drop point p,
            // passing the selected system's guid.
            NodeFactory.Build(ActiveName, ActiveType, ActiveAction, Globals.Active.DocumentManager.ActiveDocument as DrawingTab, 
                p, ActiveGuid,Globals.Active.SelectedSystem.SystemGuid);
        }

        /// <summary>
        /// Shorthand for the shared text lookup used to build the dialog messages above.
        /// </summary>
        private static string _T(string text) { return Globals.Text._T(text); }
    }
}
