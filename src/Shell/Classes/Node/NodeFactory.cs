namespace Shell.Classes.Node
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using MindFusion.Diagramming;
    using MindFusion.Diagramming.Layout;
    using MindFusion.Drawing;
    using Shell.Classes.Drawing;
    using Shell.Events;
    using Shell.Exceptions;
    using Shell.ViewManager;
    using UxDto;

    /// <summary>
    /// A diagram node derived from the MindFusion TableNode, with
    /// input and output rows and help, info and configure buttons.
    /// </summary>
    [Serializable()]
    public class Node : TableNode
    {
        /// <summary>
        /// The type name of this node.
        /// </summary>
        public string NodeType = "";

        /// <summary>
        /// Build the node, add it to the diagram and attach its buttons.
        /// </summary>
        public Node(string nodeType, Diagram diagram, System.Drawing.PointF location, float width,float height, string image, string color, System.Collections.ArrayList rows, int numOuts = 1, bool rounded = true)
        {
            this.NodeType = nodeType;
            this.Draw(location, width, height, image, color, numOuts, rounded);
            this.AddRows(rows);
            // The node must be in the diagram before CreateGroup is called on it and before Bounds
            // is read for button placement.
            diagram.Nodes.Add(this);

            // Create and attach the group node to the parent node
            Group buttons = diagram.Factory.CreateGroup(this);
            // Deleting the node also deletes the buttons attached to this group.
            buttons.AutoDeleteItems = true;
            RectangleF rcSrc = this.Bounds;

            // Create the Help button and add it to the node.
            ShapeNode helpButton = BuildHelpButton(buttons, rcSrc);
            diagram.Nodes.Add(helpButton);

            // Create the Info button and add it to the node.
            ShapeNode infoButton = BuildInfoButton(buttons, rcSrc);
            diagram.Nodes.Add(infoButton);
            ShapeNode configButton = BuildCfgButton(buttons, rcSrc);
            diagram.Nodes.Add(configButton);
        }
        
        const float rh = 6;
        const float ch = 5;

        private void Draw(PointF location, float width, float height, string icon, string colorName, int numOuts = 2, bool rounded = true)
        {
            float gradientStart = 0.33f;
            float gradientEnd = 0.67f;
            // Default height leaves a caption band of ch plus one rh-high strip per output and one
            // spare; numOuts 2 gives 5 + 3 * 6 = 23. A positive height replaces it.
            float diagHeight = ch + (numOuts + 1) * rh;
            if (height > 0)
            {
                diagHeight = height;
            }
            // Both gradient stops sit at the caption's lower edge, so the black blend colour falls
            // on a single line under the caption instead of a soft band. With height 23 both are 5
            // / 23, about 0.217.
            gradientStart = ch / diagHeight;
            gradientEnd = ch / diagHeight;

            this.Font = new System.Drawing.Font("Arial", 10, FontStyle.Bold);
            this.CaptionColor = Color.White;
            this.CaptionFormat.FormatFlags =StringFormatFlags.MeasureTrailingSpaces;
            this.CaptionFormat.Trimming = StringTrimming.EllipsisPath;

            // ready for image
            this.ImageAlign = ImageAlign.Center;
            // Reads NodeType, so the constructor must assign NodeType before calling Draw. The
            // icon argument is not used here.
            this.Image = NodeUtil.GetImage(this.NodeType);

            RectangleF rect = new RectangleF(location.X, location.Y, width, diagHeight);
            this.Bounds = rect;

            // One table row per output; the rows list passed to AddRows must not hold more entries
            // than this, or indexing this[col, row] runs past the table.
            this.RowCount = numOuts;
            this.ColumnCount = 4;
            this.Scrollable = false;
            this.EnabledHandles = AdjustmentHandles.Move;
            this.CellFrameStyle = CellFrameStyle.Simple;
            this.HandlesStyle = HandlesStyle.EasyMove;

            // widthFactor to allow room for helpButton
            const float widthFactor = 0.1f;

            // Outer columns take 10% each for the anchor icons; the two text columns split the
            // remaining 80%, so a width of 100 gives 10, 40, 40, 10.
            this.Columns[0].Width = width * widthFactor;
            this.Columns[3].Width = width * widthFactor;
            this.Columns[1].Width = width * (1.0f - (widthFactor * 2)) / 2;
            this.Columns[2].Width = width * (1.0f - (widthFactor * 2)) / 2;

            // Set drawing style.
            this.Style = TableStyle.RoundedRectangle;
            if (!rounded)
                this.Style = TableStyle.Rectangle;

            Color nodeColor = Color.FromName(colorName);
            // The start and end colours here are replaced by the four-stop blend assigned below;
            // the 90 degree angle runs the blend top to bottom.
            LinearGradientBrush grayGradient = new LinearGradientBrush(nodeColor, nodeColor, 90);
            System.Drawing.Drawing2D.ColorBlend blend = new System.Drawing.Drawing2D.ColorBlend(4);
            blend.Colors[0] = nodeColor;
            blend.Colors[1] = Color.Black;
            blend.Colors[2] = nodeColor;
            blend.Colors[3] = nodeColor;
            blend.Positions[0] = 0;
            blend.Positions[1] = gradientStart;
            blend.Positions[2] = gradientEnd;
            blend.Positions[3] = 1f;
            grayGradient.InterpolationColors = blend;

            this.Brush = grayGradient;
            this.Pen.Width = DrawingUtil.PenWidth;
        }

        // Set node rows and rows in/out links
        private void AddRows(ArrayList rows)
        {
            // Source anchor accepts outgoing links only and destination anchor incoming only; both
            // sit at the cell centre, and each row gets its own clone.
            AnchorPoint sourceAnchor = new AnchorPoint(50, 50, true, false, Color.Black, 0);
            AnchorPoint destinationAnchor = new AnchorPoint(50, 50, false, true, Color.Black, 3);

            // Set node rows and rows in/out links
            ArrayList anchors = new ArrayList();
            Font font = new System.Drawing.Font("Arial", 10, FontStyle.Bold);

            int row = 0;
            foreach (string[] names in rows)
            {
                // The list is reused per row; it is cleared so one row's anchors do not carry into
                // the next.
                anchors.Clear();
                // Each entry is a two-string array of input text and output text; an empty string
                // leaves that side of the row without a label or an anchor, and a row with both
                // empty gets an empty anchor pattern.
                if (names[0].Length > 0)
                {
                    this[0, row].ImageAlign = ImageAlign.Center;

                    this[1, row].Text = names[0];
                    this[1, row].Font = font;

                    anchors.Add(sourceAnchor.Clone());
                }
                if (names[1].Length > 0)
                {

                    this[3, row].ImageAlign = ImageAlign.Center;
                    this[2, row].Text = names[1];
                    this[2, row].Font = font;
                    this[2, row].TextFormat.Alignment = StringAlignment.Far;

                    anchors.Add(destinationAnchor.Clone());
                }

                this.Rows[row].AnchorPattern = new AnchorPattern((AnchorPoint[])anchors.ToArray(typeof(AnchorPoint)));

                row++;
            }
        }


        /// <summary>
        /// Build a button.
        /// </summary>
        /// <param name="buttons">The group in which to add the button.</param>
        /// <param name="rc">The rect of the parent node.</param>
        /// <returns>The button created.</returns>
        private ShapeNode BuildHelpButton(Group buttons, RectangleF rc)
        {
            // Create the help button.
            ShapeNode helpButton = new ShapeNode();
            // Buttons are rh square and sit along the node's bottom edge. Help is at Left + 1.4,
            // configure at Left + 8 and info at Left + 14.6, so changing rh moves all three.
            helpButton.Bounds = new RectangleF(rc.Left + 1.4f, rc.Bottom - rh, rh, rh);
            helpButton.Transparent = true;
            helpButton.Image = Globals.Images.Get("btn_help");
            helpButton.ImageAlign = ImageAlign.Center;

            // Add the node to the button group.
            // Items in a Group are moved when the parent is moved.
            buttons.AttachToCorner(helpButton, 3);

            // Stop the user from altering it.
            helpButton.Locked = true;
            helpButton.ToolTip = Globals.Text._T("Select for help");

            // Our software can use this for creating events.
            helpButton.Tag = Text.HELP_TAG_ID;
            return helpButton;
        }

        private ShapeNode BuildInfoButton(Group buttons, RectangleF rc)
        {
            ShapeNode infoButton = new ShapeNode();
            infoButton.Bounds = new RectangleF(rc.Left + 8.6f + rh, rc.Bottom - rh, rh, rh);
            infoButton.Transparent = true;
            System.Windows.Forms.ImageList imgs = new System.Windows.Forms.ImageList();
            imgs.ImageSize = new Size(16, 16);
            imgs.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;

            infoButton.Image = Globals.Images.Get("btn_info");
            infoButton.ImageAlign = ImageAlign.Center;

            // Add the node to the button group.
            // Items in a Group are moved when the parent is moved.
            buttons.AttachToCorner(infoButton, 3);

            // Stop the user from altering it.
            infoButton.Locked = true;
            infoButton.ToolTip = Globals.Text._T("Select for more information");

            // Our software can use this for creating events.
            infoButton.Tag = Text.INFO_TAG_ID;
            return infoButton;
        }

        private ShapeNode BuildCfgButton(Group buttons, RectangleF rc)
        {
            // Create the configure button.
            ShapeNode infoButton = new ShapeNode();
            infoButton.Bounds = new RectangleF(rc.Left + 2.0f + rh, rc.Bottom - rh, rh, rh);
            infoButton.Transparent = true;
            infoButton.Image = Globals.Images.Get("BLUEPLUS");
            infoButton.ImageAlign = ImageAlign.Center;

            // Add the node to the button group.
            // Items in a Group are moved when the parent is moved.
            buttons.AttachToCorner(infoButton, 3);

            // Stop the user from altering it.
            infoButton.Locked = true;
            infoButton.ToolTip = Globals.Text._T("Select to configure");

            // Our software can use this for creating events.
            infoButton.Tag = Text.CFG_TAG_ID;
            return infoButton;
        }
    }

    /*--------------------------------------------------------------------------*/

    /// <summary>
    /// Helpers for linking and drawing nodes.
    /// </summary>
    public static class NodeUtil
    {
        private static List<Image> _images = new List<Image>();

        /// <summary>
        /// Splice a dropped node into the link it was dropped onto.
        /// </summary>
        public static void DrawDropLinks(TableNode node, Diagram diagram)
        {
            // Only the literal string "false" turns linking off; any other value, including a
            // missing option, leaves it on.
            if (Globals.Active.PlatformService.GetOptionValue("AutoDrawLinks") == "false")
            {
                return;
            }

            try
            {
                string title = node.CaptionPlainText.ToLower().Trim();
                // Init and deinit handlers stand outside the flow and are never spliced into a
                // link.
                if (title == "init" || title == "deinit" || title == "oninit" || title == "ondeinit")
                {
                    return;
                }

                // Don't override existing links
                if (node.RowCount > 0)
                {
                    if (node.Rows[0].OutgoingLinks.Count > 0 || node.Rows[0].IncomingLinks.Count > 0)
                    {
                        return;
                    }
                    if (node.RowCount > 1)
                    {
                        if (node.Rows[1].OutgoingLinks.Count > 0 || node.Rows[1].IncomingLinks.Count  > 0)
                        {
                            return;
                        }
                    }
                }

                // Check if we have a function name over a link
                DiagramLink itemLink = null;
                // When the node overlaps several links, the last matching entry in table order
                // wins, since the inner break leaves only the bounds loop.
                foreach (DictionaryEntry pair in EventsDiagram.m_LinkTable)
                {
                    DiagramLink link = null;
                    if (pair.Key is DiagramLink)
                    {
                        link = pair.Key as DiagramLink;
                    }
                    ArrayList bounds = null;
                    if (pair.Value is ArrayList)
                    {
                        bounds = pair.Value as ArrayList;
                    }
                    if (link != null && bounds != null)
                    {
                        foreach (RectangleF rect in bounds)
                        {
                            if (node.Bounds.IntersectsWith(rect))
                            {
                                itemLink = link;
                                break;
                            }
                        }
                    }
                }
                if (itemLink != null)
                {
                    TableNode linkedToNode = null;
                    TableNode linkedFromNode = null;

                    // If not already linked to
                    if (itemLink.Destination != node && itemLink.Origin != node)
                    {
                        // Get the type of node this item is to go
                        string nodeType = "";
                        string linkedToNodeType = "";
                        string linkedFromNodeType = "";
                        if (itemLink.Origin != null && itemLink.Origin is TableNode)
                        {
                            // Naming is reversed here: linkedToNode holds the link's origin,
                            // upstream of the new node, and linkedFromNode holds its destination.
                            linkedToNode = itemLink.Origin as TableNode;
                        }
                        if (itemLink.Destination != null && itemLink.Destination is TableNode)
                        {
                            linkedFromNode = itemLink.Destination as TableNode;
                        }

                        if (node.Tag != null)
                        {
                            if (node.Tag is uxDtoTagType)
                            {
                                uxDtoTagType tag = node.Tag as uxDtoTagType;
                                nodeType = tag.Value.ToLower().Trim();
                            }
                        }

                        // A start node has no input, so it is never spliced.
                        if (nodeType == "start")
                        {
                            return;
                        }

                        if (linkedFromNode != null)
                        {
                            if (linkedFromNode.Tag != null)
                            {
                                if (linkedFromNode.Tag is uxDtoTagType)
                                {
                                    uxDtoTagType tag = linkedFromNode.Tag as uxDtoTagType;
                                    linkedFromNodeType = tag.Value.ToLower().Trim();
                                }
                            }
                        }

                        int indexOfLinkFrom = 0;
                        if (linkedToNode != null)
                        {
                            if (linkedToNode.Tag != null)
                            {
                                if (linkedToNode.Tag is uxDtoTagType)
                                {
                                    uxDtoTagType tag = linkedToNode.Tag as uxDtoTagType;
                                    linkedToNodeType = tag.Value.ToLower().Trim();
                                }
                                // Only from a logic node is the link's original origin row kept,
                                // so the branch the link left from stays the same; other origins
                                // always link from row 0.
                                if (linkedToNodeType == "logic")
                                {
                                    // Use index for "true"
                                    indexOfLinkFrom = itemLink.OriginIndex;
                                }
                            }
                        }

                        // With no table-node origin the old link is kept, yet the new node may
                        // still be linked on to the destination below.
                        if (linkedToNode != null)
                        {
                            // Remove link
                            diagram.Links.Remove(itemLink);

                            // Draw a new link from start node
                            diagram.Factory.CreateDiagramLink(linkedToNode, indexOfLinkFrom, node, 0);
                        }
                        // Draw new link from end node
                        if (nodeType == "end")
                        {
                            return;
                        }

                        if (linkedFromNode != null)
                        {
                            DiagramLink drawnItemLink = diagram.Factory.CreateDiagramLink(node, 0,
                                                                linkedFromNode, 0);
                        }
                    }
                }
            }
            catch (Exception x)
            {
                Globals.Message.Log(x);
            }
        }

        public static System.Drawing.Image GetImage(string nodeType)
        {
            Image img = null;
            // Images are cached by node type in the Tag, so every entry added to the list must
            // have its Tag set, or the lookup throws on a null Tag.
            if (_images.Count > 0)
                img = _images.Where(i => i.Tag.ToString() == nodeType).FirstOrDefault();
            if (img != null)
            {
                return img;
            }
            switch (nodeType)
            {
                case "function-drawing":
                    img = Globals.Images.GetImage(nodeType.Replace("-", "_"));
                    img.Tag = nodeType;
                    _images.Add(img);
                    break;
                // Except for drawing functions, images are rescaled to 24 by 24; hyphens in the
                // type become underscores in the image key, and platform functions share the plain
                // function image.
                case "function-mql":
                    img = new Bitmap(Globals.Images.Get(nodeType.Replace("-", "_")), new Size(24, 24));
                    img.Tag = nodeType;
                    _images.Add(img);
                    break;
                case "function-platform":
                    img = new Bitmap(Globals.Images.Get("function"), new Size(24, 24));
                    img.Tag = nodeType;
                    _images.Add(img);
                    break;
                default:
                    img = new Bitmap(Globals.Images.Get(nodeType), new Size(24, 24));
                    img.Tag = nodeType;
                    _images.Add(img);
                    break;
            }
            return img;
        }
    }

    /// <summary>
    /// Define text and data.
    /// </summary>
    public static class Text
    {
        /// <summary>
        /// Default node names.
        /// </summary>
        public static string START = "Start";

        /// <summary>
        /// Button name tags.
        /// </summary>
        public static string HELP_TAG_ID = "HelpTag";
        public static string INFO_TAG_ID = "InfoTag";
        public static string CFG_TAG_ID = "CfgTag";
    }

    /// <summary>
    /// Node factory
    /// </summary>
    public static class NodeFactory
    {
        /// <summary>
        ///  Find the node type and make that type from the dto entity.
        /// </summary>
        public static Node Build(string name, string type, string source, DrawingTab drawing, PointF plocation, string guid, string systemGuid)
        {
            Node node = null;

            List<uxDtoDrawingPadNode> nodes = Globals.Active.PlatformService.GetDrawingPadNodes();
            if (nodes != null)
            {
                // Find node type
                uxDtoDrawingPadNode nodeType = nodes.Where(n => n.ElementType.StartsWith(type)).FirstOrDefault();

                // Rows for the current culture
                List<uxDtoDrawingPadNodeRow> allRows = Globals.Active.PlatformService.GetDrawingPadNodeRows().Where(i => i.Lang == Globals.Active.Culture).ToList();

                // Filter based on node type selected
                List<uxDtoDrawingPadNodeRow> rows = allRows.Where(r => r.RowId.Equals(nodeType.RowId)).ToList();

                ArrayList nodesRows = new ArrayList();
                foreach (uxDtoDrawingPadNodeRow row in rows)
                {
                    nodesRows.Add(new string[] { row.InText, row.OutText });
                }

                // Make the node
                node = new Node(type, 
                                drawing.Diagram, 
                                plocation, 
                                (float)nodeType.Width, 
                                (float)nodeType.HeightOverride, 
                                nodeType.ImageName, 
                                nodeType.Color, 
                                nodesRows,
                                rows.Count(),
                                Convert.ToBoolean(nodeType.Rounded));
                
                // Customized name
                node.Caption = name;
                // DrawDropLinks reads this tag to find the node's type, so the tag must be set
                // before that call.
                node.Tag = new uxDtoTagType() { ElementGuid = guid, Name = "nodetype", Value = type, Source = source };
                node.ToolTip = guid;

                // Splice the node into any link it was dropped onto.
                NodeUtil.DrawDropLinks(node, drawing.Diagram);
            }
            return node;
        }
    }
}
