// Stand-in for the MindFusion.Diagramming WinForms library: saving and loading diagrams as XML text.
using System;
using System.Collections.Generic;
using System.Drawing;
using ColorBlend = System.Drawing.Drawing2D.ColorBlend;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using MindFusion.Drawing;

namespace MindFusion.Diagramming
{
    /// <summary>
    /// Format: &lt;Diagram&gt; holding an image table, then the items in z-order (TableNode,
    /// ShapeNode, DiagramLink; links name their nodes by position among the node elements), then
    /// the groups. Tags are kept as text for strings, otherwise as the XmlSerializer form of the
    /// object with its type name. The text is pure ASCII (other characters become references).
    /// </summary>
    public partial class Diagram
    {
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public string SaveToString()
        {
            List<DiagramNode> nodes = m_nodes.m_list;
            List<string> images = new List<string>();
            XElement root = new XElement( "Diagram", new XAttribute( "Version", 1 ) );
            XElement imageTable = new XElement( "Images" );
            root.Add( imageTable );

            foreach (DiagramItem item in m_items)
            {
                XElement e = new XElement( item is TableNode ? "TableNode" : item is ShapeNode ? "ShapeNode" : "DiagramLink" );
                if (item.ToolTip != null)
                    e.SetAttributeValue( "ToolTip", item.ToolTip );
                if (item.Locked)
                    e.SetAttributeValue( "Locked", true );
                if (item.Tag != null)
                    e.Add( SaveTag( item.Tag ) );

                DiagramLink link = item as DiagramLink;
                if (link != null)
                {
                    e.SetAttributeValue( "Origin", nodes.IndexOf( link.Origin ) );
                    e.SetAttributeValue( "OriginIndex", link.OriginIndex );
                    e.SetAttributeValue( "Destination", nodes.IndexOf( link.Destination ) );
                    e.SetAttributeValue( "DestinationIndex", link.DestinationIndex );
                    e.SetAttributeValue( "Text", link.Text );
                    root.Add( e );
                    continue;
                }

                DiagramNode node = (DiagramNode)item;
                e.SetAttributeValue( "Bounds", Join( node.Bounds.X, node.Bounds.Y, node.Bounds.Width, node.Bounds.Height ) );
                if (node.Font != null)
                    e.SetAttributeValue( "Font", SaveFont( node.Font ) );
                LinearGradientBrush brush = node.Brush as LinearGradientBrush;
                if (brush != null)
                    e.Add( SaveBrush( brush ) );

                ShapeNode shape = node as ShapeNode;
                if (shape != null)
                {
                    e.SetAttributeValue( "Transparent", shape.Transparent );
                    e.SetAttributeValue( "Image", ImageIndex( shape.Image, images, imageTable ) );
                }

                TableNode table = node as TableNode;
                if (table != null)
                {
                    e.SetAttributeValue( "Caption", table.Caption );
                    e.SetAttributeValue( "CaptionColor", table.CaptionColor.ToArgb() );
                    e.SetAttributeValue( "CaptionFormat", SaveFormat( table.CaptionFormat ) );
                    e.SetAttributeValue( "Style", table.Style );
                    e.SetAttributeValue( "Image", ImageIndex( table.Image, images, imageTable ) );
                    e.SetAttributeValue( "Columns", string.Join( ";", table.m_columns.Select( c => c.Width.ToString( "R", Inv ) ) ) );
                    foreach (TableNode.Row row in table.m_rows)
                    {
                        XElement r = new XElement( "Row" );
                        if (row.AnchorPattern != null)
                            foreach (AnchorPoint a in row.AnchorPattern.m_points)
                                r.Add( new XElement( "Anchor", new XAttribute( "Value", Join( a.m_x, a.m_y, a.m_in ? 1 : 0, a.m_out ? 1 : 0, a.m_color.ToArgb(), a.m_markStyle ) ) ) );
                        foreach (TableNode.Cell cell in row.m_cells)
                        {
                            XElement c = new XElement( "Cell", new XAttribute( "Text", cell.Text ), new XAttribute( "Format", SaveFormat( cell.TextFormat ) ) );
                            if (cell.Font != null)
                                c.SetAttributeValue( "Font", SaveFont( cell.Font ) );
                            r.Add( c );
                        }
                        e.Add( r );
                    }
                }
                root.Add( e );
            }

            foreach (Group group in m_groups)
            {
                XElement g = new XElement( "Group", new XAttribute( "Main", nodes.IndexOf( group.m_main as DiagramNode ) ), new XAttribute( "AutoDeleteItems", group.AutoDeleteItems ) );
                for (int i = 0; i < group.m_items.Count; i++)
                    g.Add( new XElement( "Attach", new XAttribute( "Item", nodes.IndexOf( group.m_items[ i ] as DiagramNode ) ), new XAttribute( "Corner", group.m_corners[ i ] ) ) );
                root.Add( g );
            }

            using (MemoryStream stream = new MemoryStream())
            {
                using (XmlWriter writer = XmlWriter.Create( stream, new XmlWriterSettings { Encoding = Encoding.ASCII, Indent = true } ))
                    root.Save( writer );
                return Encoding.ASCII.GetString( stream.ToArray() );
            }
        }

        /// <summary>Replaces the diagram's items with those in s, which must come from SaveToString.</summary>
        public void LoadFromString( string s )
        {
            XElement root = XDocument.Parse( s ).Root;
            if (root.Name != "Diagram")
                throw new FormatException( "Not a diagram document: <" + root.Name + ">" );
            Clear();

            List<Image> images = root.Elements( "Images" ).Elements( "Image" )
                .Select( e => Image.FromStream( new MemoryStream( Convert.FromBase64String( e.Value ) ) ) ).ToList();
            List<DiagramNode> nodes = new List<DiagramNode>();

            foreach (XElement e in root.Elements())
            {
                DiagramItem item;
                string name = e.Name.LocalName;
                if (name == "DiagramLink")
                {
                    DiagramLink link = new DiagramLink( this, Node( nodes, e, "Origin" ), Node( nodes, e, "Destination" ) );
                    link.OriginIndex = (int)e.Attribute( "OriginIndex" );
                    link.DestinationIndex = (int)e.Attribute( "DestinationIndex" );
                    link.Text = (string)e.Attribute( "Text" );
                    item = link;
                }
                else if (name == "TableNode" || name == "ShapeNode")
                {
                    DiagramNode node = name == "TableNode" ? LoadTable( e, images ) : (DiagramNode)new ShapeNode
                    {
                        Transparent = (bool)e.Attribute( "Transparent" ),
                        Image = Img( images, e )
                    };
                    double[] b = Nums( (string)e.Attribute( "Bounds" ) );
                    node.Bounds = new RectangleF( (float)b[ 0 ], (float)b[ 1 ], (float)b[ 2 ], (float)b[ 3 ] );
                    node.Font = LoadFont( (string)e.Attribute( "Font" ) );
                    XElement brush = e.Element( "Brush" );
                    if (brush != null)
                        node.Brush = LoadBrush( brush );
                    nodes.Add( node );
                    item = node;
                }
                else
                    continue;

                item.ToolTip = (string)e.Attribute( "ToolTip" );
                item.Locked = (bool?)e.Attribute( "Locked" ) ?? false;
                if (e.Element( "Tag" ) != null)
                    item.Tag = LoadTag( e.Element( "Tag" ) );
                AddItem( item );
            }

            foreach (XElement g in root.Elements( "Group" ))
            {
                Group group = m_factory.CreateGroup( Node( nodes, g, "Main" ) );
                group.AutoDeleteItems = (bool)g.Attribute( "AutoDeleteItems" );
                foreach (XElement a in g.Elements( "Attach" ))
                    group.AttachToCorner( Node( nodes, a, "Item" ), (int)a.Attribute( "Corner" ) );
            }
            Repaint();
        }

        private static TableNode LoadTable( XElement e, List<Image> images )
        {
            TableNode table = new TableNode();
            table.Caption = (string)e.Attribute( "Caption" );
            table.CaptionColor = Color.FromArgb( (int)e.Attribute( "CaptionColor" ) );
            LoadFormat( table.CaptionFormat, (string)e.Attribute( "CaptionFormat" ) );
            table.Style = (TableStyle)Enum.Parse( typeof( TableStyle ), (string)e.Attribute( "Style" ) );
            table.Image = Img( images, e );
            double[] widths = Nums( (string)e.Attribute( "Columns" ) );
            List<XElement> rows = e.Elements( "Row" ).ToList();
            table.ColumnCount = widths.Length;
            table.RowCount = rows.Count;
            for (int c = 0; c < widths.Length; c++)
                table.m_columns[ c ].Width = (float)widths[ c ];
            for (int r = 0; r < rows.Count; r++)
            {
                table.m_rows[ r ].AnchorPattern = new AnchorPattern( rows[ r ].Elements( "Anchor" ).Select( a =>
                {
                    double[] v = Nums( (string)a.Attribute( "Value" ) );
                    return new AnchorPoint( (short)v[ 0 ], (short)v[ 1 ], v[ 2 ] != 0, v[ 3 ] != 0, Color.FromArgb( (int)v[ 4 ] ), (int)v[ 5 ] );
                } ).ToArray() );
                int c = 0;
                foreach (XElement x in rows[ r ].Elements( "Cell" ).Take( widths.Length ))
                {
                    TableNode.Cell cell = table[ c++, r ];
                    cell.Text = (string)x.Attribute( "Text" );
                    cell.Font = LoadFont( (string)x.Attribute( "Font" ) );
                    LoadFormat( cell.TextFormat, (string)x.Attribute( "Format" ) );
                }
            }
            return table;
        }

        private static DiagramNode Node( List<DiagramNode> nodes, XElement e, string attribute )
        {
            int i = (int)e.Attribute( attribute );
            return i >= 0 && i < nodes.Count ? nodes[ i ] : null;
        }

        private static XElement SaveTag( object tag )
        {
            XElement e = new XElement( "Tag" );
            if (tag is string)
            {
                e.Value = (string)tag;
                return e;
            }
            Type type = tag.GetType();
            e.SetAttributeValue( "Type", type.FullName + ", " + type.Assembly.GetName().Name );
            XDocument doc = new XDocument();
            using (XmlWriter writer = doc.CreateWriter())
                new XmlSerializer( type ).Serialize( writer, tag, new XmlSerializerNamespaces( new[] { XmlQualifiedName.Empty } ) );
            e.Add( doc.Root );
            return e;
        }

        private static object LoadTag( XElement e )
        {
            string typeName = (string)e.Attribute( "Type" );
            if (typeName == null)
                return e.Value;
            Type type = Type.GetType( typeName );
            string fullName = typeName.Split( ',' )[ 0 ];
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
                if (type == null)
                    type = assembly.GetType( fullName );
            if (type == null)
                return null;
            using (XmlReader reader = e.Elements().First().CreateReader())
                return new XmlSerializer( type ).Deserialize( reader );
        }

        private static int ImageIndex( Image image, List<string> images, XElement table )
        {
            if (image == null)
                return -1;
            string data;
            using (MemoryStream stream = new MemoryStream())
            {
                image.Save( stream, ImageFormat.Png );
                data = Convert.ToBase64String( stream.ToArray() );
            }
            int i = images.IndexOf( data );
            if (i < 0)
            {
                images.Add( data );
                table.Add( new XElement( "Image", data ) );
                i = images.Count - 1;
            }
            return i;
        }

        private static Image Img( List<Image> images, XElement e )
        {
            int i = (int)e.Attribute( "Image" );
            return i >= 0 && i < images.Count ? images[ i ] : null;
        }

        private static XElement SaveBrush( LinearGradientBrush brush )
        {
            XElement e = new XElement( "Brush", new XAttribute( "Value", Join( brush.m_color1.ToArgb(), brush.m_color2.ToArgb(), brush.m_angle ) ) );
            ColorBlend blend = brush.InterpolationColors;
            if (blend != null)
                for (int i = 0; i < blend.Colors.Length; i++)
                    e.Add( new XElement( "Stop", new XAttribute( "Value", Join( blend.Colors[ i ].ToArgb(), blend.Positions[ i ] ) ) ) );
            return e;
        }

        private static MindFusion.Drawing.Brush LoadBrush( XElement e )
        {
            double[] v = Nums( (string)e.Attribute( "Value" ) );
            LinearGradientBrush brush = new LinearGradientBrush( Color.FromArgb( (int)v[ 0 ] ), Color.FromArgb( (int)v[ 1 ] ), (float)v[ 2 ] );
            List<double[]> stops = e.Elements( "Stop" ).Select( s => Nums( (string)s.Attribute( "Value" ) ) ).ToList();
            if (stops.Count > 0)
            {
                ColorBlend blend = new ColorBlend( stops.Count );
                for (int i = 0; i < stops.Count; i++)
                {
                    blend.Colors[ i ] = Color.FromArgb( (int)stops[ i ][ 0 ] );
                    blend.Positions[ i ] = (float)stops[ i ][ 1 ];
                }
                brush.InterpolationColors = blend;
            }
            return brush;
        }

        private static string SaveFont( Font font )
        {
            return ( font.OriginalFontName ?? font.Name ) + ";" + Join( font.Size, (int)font.Style, (int)font.Unit );
        }

        private static Font LoadFont( string s )
        {
            if (s == null)
                return null;
            int i = s.IndexOf( ';' );
            double[] v = Nums( s.Substring( i + 1 ) );
            return new Font( s.Substring( 0, i ), (float)v[ 0 ], (FontStyle)v[ 1 ], (GraphicsUnit)v[ 2 ] );
        }

        private static string SaveFormat( StringFormat f )
        {
            return Join( (int)f.Alignment, (int)f.LineAlignment, (int)f.Trimming, (int)f.FormatFlags );
        }

        private static void LoadFormat( StringFormat f, string s )
        {
            double[] v = Nums( s );
            f.Alignment = (StringAlignment)v[ 0 ];
            f.LineAlignment = (StringAlignment)v[ 1 ];
            f.Trimming = (StringTrimming)v[ 2 ];
            f.FormatFlags = (StringFormatFlags)v[ 3 ];
        }

        private static string Join( params object[] values )
        {
            return string.Join( ";", values.Select( v => Convert.ToString( v is float ? ( (float)v ).ToString( "R", Inv ) : v, Inv ) ) );
        }

        private static double[] Nums( string s )
        {
            return s.Length == 0 ? new double[ 0 ] : s.Split( ';' ).Select( x => double.Parse( x, Inv ) ).ToArray();
        }
    }
}
