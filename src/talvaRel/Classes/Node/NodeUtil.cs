/*
 * Holds node helpers used across the diagram: tag strings for the node buttons, a cache of type
 * icons, and a routine that drops a new node into an existing link. DrawDropLinks, called by
 * NodeFactory after each build, looks for a link whose recorded rectangles overlap the node and
 * rewires that link through the node. GetImage, called from Node.Draw, caches one image per type
 * in a static list for the life of the process.
 */
using MindFusion.Diagramming;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using talvaRel.BLL;
using talvaRel.Events;
using talvaRel.Model;

namespace talvaRel.Classes.Node
{
    // Constant string values
    public static class Text
    {
        public static string START = "Start";
        public static string HELP_TAG_ID = "HelpTag";
        public static string INFO_TAG_ID = "InfoTag";
        public static string CFG_TAG_ID = "CfgTag";
    }

    public static class NodeUtil
    {
        /// <summary>
        /// This is the icon cache. Each image's Tag holds the node type it was made for, and
        /// GetImage matches on it.
        /// </summary>
        private static List<System.Drawing.Image> _images = new List<System.Drawing.Image>();

        public static void DrawDropLinks( TableNode node, MindFusion.Diagramming.Diagram diagram )
        {
            // check is setting ignored
            if (new talvaRel.BLL.Options().GetValue( "AutoDrawLinks" ) == "false")
                return;
            try
            {
                // not these
                string lowcase = node.CaptionPlainText.ToLower().Trim();
                if (lowcase == "init" || lowcase == "deinit" || lowcase == "ondeinit" || lowcase == "oninit")
                {
                    return;
                }

                // it has links already return
                if (node.RowCount > 0)
                {
                    if (node.Rows[ 0 ].OutgoingLinks.Count > 0 || node.Rows[ 0 ].IncomingLinks.Count > 0)
                        return;
                    if (node.RowCount > 1)
                    {
                        if (node.Rows[ 1 ].OutgoingLinks.Count > 0 || node.Rows[ 1 ].IncomingLinks.Count > 0)
                            return;
                    }
                }

                MindFusion.Diagramming.DiagramLink hitLink = null;
                // m_LinkTable maps each link to a list of rectangles. The inner break ends only
                // that link's scan, so when several links overlap the node, the last one
                // enumerated wins.
                foreach (DictionaryEntry entry in EventsDiagram.m_LinkTable)
                {
                    MindFusion.Diagramming.DiagramLink link = null;
                    if (entry.Key is MindFusion.Diagramming.DiagramLink)
                        link = entry.Key as MindFusion.Diagramming.DiagramLink;
                    System.Collections.ArrayList rects = null;
                    if (entry.Value is System.Collections.ArrayList)
                        rects = entry.Value as System.Collections.ArrayList;

                    if (link != null && rects != null)
                    {
                        foreach (RectangleF rect in rects)
                        {
                            var nodeRect = node.Bounds;
                            if (nodeRect.IntersectsWith( rect ))
                            {
                                hitLink = link;
                                break;
                            }
                        }
                    }
                }

                // Need to attach 'in' and 'outs'
                if (hitLink != null)
                {
                    MindFusion.Diagramming.TableNode origin = null;
                    MindFusion.Diagramming.TableNode destination = null;

                    // A link that already touches the node is not rewired, and start nodes are
                    // never spliced in.
                    if (hitLink.Destination != node && hitLink.Origin != node)
                    {
                        string tagNodeType = "";
                        if (hitLink.Origin != null && hitLink.Origin is TableNode)
                            origin = hitLink.Origin as TableNode;
                        if (hitLink.Destination != null && hitLink.Destination is TableNode)
                            destination = hitLink.Destination as TableNode;
                        if (node.Tag != null && node.Tag is TagType)
                            tagNodeType = ( node.Tag as TagType ).Value.ToLower().Trim();
                        if (tagNodeType == "start")
                            return;
                        string destNodeType = "";
                        if (destination != null && destination.Tag != null)
                            destNodeType = ( node.Tag as TagType ).Value.ToLower().Trim();
                        // A link from a logic node keeps its origin row, so a link leaving a logic
                        // node's row 2 reconnects from row 2. Links from any other origin
                        // reconnect from row 0.
                        int destIndex = 0;
                        if (origin != null && origin.Tag is TagType && ( origin.Tag as TagType ).Value.ToLower().Trim() == "logic")
                            destIndex = hitLink.OriginIndex;

                        if (origin != null)
                        {
                            // The old link is removed and replaced by origin → node row 0 only
                            // when it has an origin table node.
                            diagram.Links.Remove( hitLink );
                            diagram.Factory.CreateDiagramLink( origin, destIndex, node, 0 );
                        }
                        // End nodes take only the incoming half of the splice.
                        if (tagNodeType == "end")
                            return;
                        if (destination != null)
                        {
                            // This is the outgoing half: node row 0 → the old destination's row 0.
                            // It is added even when no origin was found.
                            diagram.Factory.CreateDiagramLink( node, 0, destination, 0 );
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Globals.Message.Log( ex );
            }

            return;
        }

        public static System.Drawing.Image GetImage( string nodeType )
        {
            System.Drawing.Image image = null;
            if (_images.Count > 0)
            {
                // Cached lookups match on the Tag string, so each type's image is built once.
                image = _images.Where( i => i.Tag.ToString() == nodeType ).FirstOrDefault();
            }

            if (image != null)
                return image;

            switch (nodeType)
            {
                case "function-drawing":
                    // function-drawing uses GetImage at its own size, with the dash changed to an
                    // underscore. function-mql uses Get with the same renaming, scaled to 24×24,
                    // and every other type is loaded from Get under its own name and scaled the
                    // same way.
                    image = Globals.Images.GetImage( nodeType.Replace( "-", "_" ) );
                    image.Tag = nodeType;
                    _images.Add( image );
                    break;

                case "function-mql":
                    image = new System.Drawing.Bitmap( Globals.Images.Get( nodeType.Replace( "-", "_" ) ), new System.Drawing.Size( 24, 24 ) );
                    image.Tag = nodeType;
                    _images.Add( image );
                    break;

                default:
                    image = new System.Drawing.Bitmap( Globals.Images.Get( nodeType ), new System.Drawing.Size( 24, 24 ) );
                    image.Tag = nodeType;
                    _images.Add( image );
                    break;
            }

            return image;
        }
    }
}
