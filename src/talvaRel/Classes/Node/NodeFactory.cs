/*
 * Builds a drawing-pad node from configuration tables. The first DrawingPadNode whose element type
 * starts with the requested type supplies size, icon, colour and shape, and the DrawingPadNodeRow
 * entries with its RowId supply the in/out labels. Labels come from the active culture, falling
 * back to English.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using talvaRel;
using talvaRel.BLL;
using talvaRel.Classes.Drawing;
using talvaRel.Classes.Node;
using talvaRel.Model;

namespace talvaRel.Classes.Node
{
    public static class NodeFactory
    {
        /// <summary>
        /// builds a DrawingNode factory that populates the drawing pad
        /// </summary>
        public static Node Build( string name, string type, string source, DrawingTab drawing, PointF plocation, string guid, string systemGuid )
        {
            Node node = null;

            using (var dalD = new ConfigDAL<DrawingPadNode>())
            {
                var padNodes = dalD.Table.ToList();
                if (padNodes != null)
                {
                    using (var dal = new ConfigDAL<DrawingPadNodeRow>())
                    {
                        // This is a prefix match, so the first definition that starts with the
                        // given text wins. With no match, nodeType is null and the lookups below
                        // throw.
                        var nodeType = padNodes.Where( n => n.ElementType.StartsWith( type ) ).FirstOrDefault();
                        var rows = dal.Table.Where( i => i.Lang == Globals.Active.Culture ).ToList();
                        // The fallback applies only when the culture has no rows at all, not when
                        // it lacks rows for this type alone.
                        if (rows.Count() == 0)
                        {
                            rows = dal.Table.Where( i => i.Lang == "en" ).ToList();
                        }
                        var rws = rows.Where( r => r.RowId.Equals( nodeType.RowId ) ).ToList();
                        ArrayList list = new ArrayList();
                        foreach (DrawingPadNodeRow item in rws)
                        {
                            list.Add( new string[]
                            {
                                item.InText,
                                item.OutText
                            }
                            );
                        }

                        // The label count becomes numOuts, so the table gets one row per label
                        // pair. Width and HeightOverride must hold values.
                        node = new Node( type, drawing.Diagram, plocation, (float)nodeType.Width.Value, (float)nodeType.HeightOverride.Value, nodeType.ImageName, nodeType.Color, list, rws.Count(), System.Convert.ToBoolean( nodeType.Rounded ) );
                        node.Caption = name;
                        // DrawDropLinks reads this tag's Value as the node type for its start, end
                        // and logic checks.
                        node.Tag = new TagType() { ElementGuid = guid, Name = "nodetype", Value = type, Source = source };
                        node.ToolTip = guid; // needed for DSL file

                        NodeUtil.DrawDropLinks( node, drawing.Diagram );
                    }
                }
            }

            return node;
        }
    }
}
