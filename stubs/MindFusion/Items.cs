// Stand-in for the MindFusion.Diagramming WinForms library: diagram items, shape nodes and links.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using MindFusion.Drawing;

namespace MindFusion.Diagramming
{
    public abstract class DiagramItem
    {
        internal Diagram m_diagram;
        internal Group m_subGroup, m_masterGroup;

        public object Tag { get; set; }
        public string ToolTip { get; set; }
        /// <summary>Locked items are drawn but cannot be selected, moved or deleted by the user.</summary>
        public bool Locked { get; set; }

        internal void Repaint()
        {
            if (m_diagram != null)
                m_diagram.Repaint();
        }

        /// <summary>pixel is the size of one screen pixel in document units.</summary>
        internal abstract void Draw( Graphics g, float pixel, bool selected );
        internal abstract bool HitTest( PointF p, float tolerance );
    }

    public abstract class DiagramNode : DiagramItem
    {
        private RectangleF m_bounds = new RectangleF( 0, 0, 20, 20 );

        public RectangleF Bounds
        {
            get { return m_bounds; }
            set
            {
                m_bounds = value;
                if (m_subGroup != null)
                    m_subGroup.MainMoved( value );
                Repaint();
            }
        }

        public MindFusion.Drawing.Brush Brush { get; set; }
        public Font Font { get; set; }
        /// <summary>
        /// EnabledHandles and HandlesStyle are stored but not read. The view here only moves nodes,
        /// while in the library these choose which handles resize or move a node.
        /// </summary>
        public AdjustmentHandles EnabledHandles { get; set; }
        public HandlesStyle HandlesStyle { get; set; }

        public bool ContainsPoint( PointF p )
        {
            return m_bounds.Contains( p );
        }

        internal override bool HitTest( PointF p, float tolerance )
        {
            return ContainsPoint( p );
        }

        internal Font EffectiveFont
        {
            get { return Font ?? ( m_diagram != null ? m_diagram.Font : null ) ?? Diagram.DefaultFont; }
        }

        internal void FillBackground( Graphics g, GraphicsPath path, Color fallback )
        {
            if (Brush != null)
                using (System.Drawing.Brush b = Brush.Create( m_bounds ))
                    g.FillPath( b, path );
            else
                using (SolidBrush b = new SolidBrush( fallback ))
                    g.FillPath( b, path );
        }

        /// <summary>Draws the image at its own size centred in area, shrunk to fit when larger.</summary>
        internal static void DrawImage( Graphics g, Image image, RectangleF area )
        {
            if (image == null)
                return;
            // Bitmaps made in memory may report no resolution; screen resolution is assumed then.
            float w = image.Width * 25.4f / ( image.HorizontalResolution > 0 ? image.HorizontalResolution : 96f );
            float h = image.Height * 25.4f / ( image.VerticalResolution > 0 ? image.VerticalResolution : 96f );
            float k = Math.Min( 1f, Math.Min( area.Width / w, area.Height / h ) );
            w *= k;
            h *= k;
            g.DrawImage( image, new RectangleF( area.X + ( area.Width - w ) / 2, area.Y + ( area.Height - h ) / 2, w, h ) );
        }
    }

    public class ShapeNode : DiagramNode
    {
        public Image Image { get; set; }
        /// <summary>
        /// ImageAlign is not read, because DrawImage always centres the image and shrinks it to
        /// fit; the library places the image by this value.
        /// </summary>
        public ImageAlign ImageAlign { get; set; }
        /// <summary>A transparent node shows only its image.</summary>
        public bool Transparent { get; set; }

        /// <summary>
        /// A shape node is always drawn as a plain rectangle, while the library's nodes take many
        /// outlines through their Shape property.
        /// </summary>
        internal override void Draw( Graphics g, float pixel, bool selected )
        {
            if (!Transparent)
            {
                using (GraphicsPath path = new GraphicsPath())
                {
                    path.AddRectangle( Bounds );
                    FillBackground( g, path, Color.White );
                    using (Pen pen = new Pen( Color.Black, pixel ))
                        g.DrawPath( pen, path );
                }
            }
            DrawImage( g, Image, Bounds );
        }
    }

    public class DiagramLink : DiagramItem
    {
        private string m_text = "";

        /// <summary>
        /// Does not add the link to the diagram. Between table nodes the link snaps to the first row
        /// with an outgoing anchor on the origin and the first with an incoming one on the
        /// destination.
        /// </summary>
        public DiagramLink( Diagram diagram, DiagramNode origin, DiagramNode destination )
        {
            // The diagram argument is ignored here, while the library's constructor takes the
            // link's default property values from it.
            Origin = origin;
            Destination = destination;
            OriginIndex = TableNode.FirstAnchorRow( origin as TableNode, true );
            DestinationIndex = TableNode.FirstAnchorRow( destination as TableNode, false );
        }

        public DiagramNode Origin { get; private set; }
        public DiagramNode Destination { get; private set; }
        /// <summary>Row of the origin table node, -1 for the node itself.</summary>
        public int OriginIndex { get; internal set; }
        public int DestinationIndex { get; internal set; }
        /// <summary>
        /// TextStyle is stored but not read. Draw always puts the text at the middle of the middle
        /// segment, whereas the library places it by this value.
        /// </summary>
        public LinkTextStyle TextStyle { get; set; }

        public string Text
        {
            get { return m_text; }
            set { m_text = value ?? ""; Repaint(); }
        }

        /// <summary>The current route, recomputed from the end nodes.</summary>
        public PointCollection ControlPoints
        {
            // Each get builds a new collection from Route, so changes made to it are lost. In the
            // library, control points are kept on the link and can be edited.
            get { return new PointCollection( Route() ); }
        }

        /// <summary>
        /// Cascading route of horizontal and vertical segments from the origin row's right edge to
        /// the destination row's left edge.
        /// </summary>
        internal List<PointF> Route()
        {
            PointF s = End( Origin, OriginIndex, true );
            PointF e = End( Destination, DestinationIndex, false );
            List<PointF> points = new List<PointF>();
            points.Add( s );
            if (e.X > s.X)
            {
                if (s.Y != e.Y)
                {
                    float mx = ( s.X + e.X ) / 2;
                    points.Add( new PointF( mx, s.Y ) );
                    points.Add( new PointF( mx, e.Y ) );
                }
            }
            else
            {
                // Backward links pass below both nodes.
                float my = Math.Max( s.Y, e.Y ) + 4;
                if (Origin != null && Destination != null)
                    my = Math.Max( Origin.Bounds.Bottom, Destination.Bounds.Bottom ) + 4;
                points.Add( new PointF( s.X + 4, s.Y ) );
                points.Add( new PointF( s.X + 4, my ) );
                points.Add( new PointF( e.X - 4, my ) );
                points.Add( new PointF( e.X - 4, e.Y ) );
            }
            points.Add( e );
            return points;
        }

        private static PointF End( DiagramNode node, int row, bool outgoing )
        {
            if (node == null)
                return PointF.Empty;
            RectangleF r = node.Bounds;
            float y = r.Top + r.Height / 2;
            TableNode table = node as TableNode;
            if (table != null && row >= 0 && row < table.RowCount)
                y = table.RowRect( row ).Top + TableNode.RowHeight / 2;
            return new PointF( outgoing ? r.Right : r.Left, y );
        }

        internal override bool HitTest( PointF p, float tolerance )
        {
            List<PointF> pts = Route();
            for (int i = 0; i < pts.Count - 1; i++)
            {
                RectangleF r = RectangleF.FromLTRB( Math.Min( pts[ i ].X, pts[ i + 1 ].X ), Math.Min( pts[ i ].Y, pts[ i + 1 ].Y ),
                    Math.Max( pts[ i ].X, pts[ i + 1 ].X ), Math.Max( pts[ i ].Y, pts[ i + 1 ].Y ) );
                r.Inflate( tolerance, tolerance );
                if (r.Contains( p ))
                    return true;
            }
            return false;
        }

        internal override void Draw( Graphics g, float pixel, bool selected )
        {
            List<PointF> pts = Route();
            Color color = selected ? Color.RoyalBlue : Color.Black;
            using (Pen pen = new Pen( color, selected ? 2 * pixel : pixel ))
                g.DrawLines( pen, pts.ToArray() );

            // Arrow head along the last segment.
            PointF e = pts[ pts.Count - 1 ], b = pts[ pts.Count - 2 ];
            float dx = e.X - b.X, dy = e.Y - b.Y, len = (float)Math.Sqrt( dx * dx + dy * dy );
            if (len > 0)
            {
                dx /= len;
                dy /= len;
                float a = 2.5f, w = 1.2f;
                PointF[] head = { e, new PointF( e.X - dx * a - dy * w, e.Y - dy * a + dx * w ), new PointF( e.X - dx * a + dy * w, e.Y - dy * a - dx * w ) };
                using (SolidBrush brush = new SolidBrush( color ))
                    g.FillPolygon( brush, head );
            }

            if (m_text.Length > 0)
            {
                int i = ( pts.Count - 1 ) / 2;
                PointF m = new PointF( ( pts[ i ].X + pts[ i + 1 ].X ) / 2, ( pts[ i ].Y + pts[ i + 1 ].Y ) / 2 );
                Font font = Diagram.WorldFont( m_diagram != null ? m_diagram.Font : Diagram.DefaultFont );
                SizeF size = g.MeasureString( m_text, font );
                RectangleF r = new RectangleF( m.X - size.Width / 2, m.Y - size.Height / 2, size.Width, size.Height );
                g.FillRectangle( Brushes.White, r );
                g.DrawString( m_text, font, Brushes.Black, r );
            }

            if (selected)
                foreach (PointF p in pts)
                    g.FillRectangle( Brushes.RoyalBlue, p.X - 3 * pixel, p.Y - 3 * pixel, 6 * pixel, 6 * pixel );
        }
    }
}
