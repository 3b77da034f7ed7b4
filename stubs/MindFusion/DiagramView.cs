// Stand-in for the MindFusion.Diagramming WinForms library: the control that shows and edits a diagram.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace MindFusion.Diagramming.WinForms
{
    public class PrintOptions
    {
        public HyperLinkStyle HyperLinkStyle { get; set; }
        public string HyperLinkTarget { get; set; }
        public RenderTarget RenderTarget { get; set; }
        public object TargetView { get; set; }
        public RectangleF VisibleRect { get; set; }
    }

    /// <summary>
    /// Draws the diagram in millimetres scaled by ZoomFactor (percent). The left button selects and
    /// moves nodes, or drags a link from a row's outgoing anchor to a row anchor of another table
    /// node; Delete removes the selection.
    /// </summary>
    public class DiagramView : ScrollableControl
    {
        private enum Drag { None, Pending, Move, Link }

        private const float GridSize = 4f;
        private Diagram m_diagram;
        private float m_zoom = 100f, m_dpi = 96f;
        private RectangleF m_extent;
        private readonly ToolTip m_toolTip = new ToolTip();
        private string m_toolTipText;
        private Drag m_drag;
        private Point m_downClient;
        private PointF m_downDoc, m_mouseDoc;
        private DiagramNode m_dragNode;
        private RectangleF m_dragStart;
        private int m_linkRow;

        public DiagramView()
        {
            SetStyle( ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint |
                ControlStyles.ResizeRedraw | ControlStyles.Selectable, true );
            AutoScroll = true;
            BackColor = Color.White;
            PrintOptions = new PrintOptions();
            Diagram = new Diagram();
        }

        public Diagram Diagram
        {
            get { return m_diagram; }
            set
            {
                if (m_diagram != null)
                    m_diagram.Changed -= Diagram_Changed;
                m_diagram = value ?? new Diagram();
                m_diagram.Changed += Diagram_Changed;
                Diagram_Changed( this, EventArgs.Empty );
            }
        }

        /// <summary>Percent.</summary>
        public float ZoomFactor
        {
            get { return m_zoom; }
            set
            {
                m_zoom = Math.Max( 1f, value );
                Diagram_Changed( this, EventArgs.Empty );
            }
        }

        /// <summary>
        /// Only Behavior is read, and only its LinkShapes value, which lets a drag start a link
        /// from a row anchor; the library's view uses Behavior to switch among many drawing and
        /// editing modes.
        /// </summary>
        public Behavior Behavior { get; set; }
        /// <summary>
        /// ModificationStart, ControlHandlesStyle, ControlMouseAction, MiddleButtonActions,
        /// DefaultControlType and InplaceEditFont are stored but never read in this stub. In the
        /// library they govern when items can be modified, how handles look, hosted controls,
        /// middle-button actions and in-place text editing.
        /// </summary>
        public ModificationStart ModificationStart { get; set; }
        public HandlesStyle ControlHandlesStyle { get; set; }
        public ControlMouseAction ControlMouseAction { get; set; }
        public MouseButtonActions MiddleButtonActions { get; set; }
        public Type DefaultControlType { get; set; }
        public Font InplaceEditFont { get; set; }
        /// <summary>
        /// Here PrintOptions only holds values and nothing reads them, whereas the library's view
        /// uses them when printing.
        /// </summary>
        public PrintOptions PrintOptions { get; private set; }
        public bool ShowToolTips { get; set; }

        /// <summary>Pixels per document millimetre at the current zoom.</summary>
        private float PixelsPerMm
        {
            get { return m_dpi / 25.4f * m_zoom / 100f; }
        }

        public PointF ClientToDoc( Point p )
        {
            return new PointF( ( p.X - AutoScrollPosition.X ) / PixelsPerMm + m_extent.X, ( p.Y - AutoScrollPosition.Y ) / PixelsPerMm + m_extent.Y );
        }

        private void Diagram_Changed( object sender, EventArgs e )
        {
            RectangleF extent = m_diagram.Bounds;
            foreach (DiagramNode node in m_diagram.Nodes)
                extent = RectangleF.Union( extent, node.Bounds );
            // While a node is dragged the origin stays put so the node does not run away from the mouse.
            if (m_drag == Drag.Move)
                extent = RectangleF.Union( extent, m_extent );
            m_extent = extent;
            Size size = new Size( (int)Math.Ceiling( ( extent.Width + 10 ) * PixelsPerMm ), (int)Math.Ceiling( ( extent.Height + 10 ) * PixelsPerMm ) );
            if (AutoScrollMinSize != size)
                AutoScrollMinSize = size;
            Invalidate();
        }

        protected override void OnPaint( PaintEventArgs e )
        {
            base.OnPaint( e );
            Graphics g = e.Graphics;
            if (g.DpiX != m_dpi)
            {
                m_dpi = g.DpiX;
                Diagram_Changed( this, EventArgs.Empty );
            }
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.TextRenderingHint = TextRenderingHint.AntiAlias;
            g.ScaleTransform( PixelsPerMm, PixelsPerMm );
            g.TranslateTransform( AutoScrollPosition.X / PixelsPerMm - m_extent.X, AutoScrollPosition.Y / PixelsPerMm - m_extent.Y );
            float pixel = 1f / PixelsPerMm;

            PointF a = ClientToDoc( Point.Empty ), b = ClientToDoc( new Point( ClientSize ) );
            RectangleF view = RectangleF.FromLTRB( a.X, a.Y, b.X, b.Y );
            if (m_diagram.BackBrush != null)
                using (Brush brush = m_diagram.BackBrush.Create( RectangleF.Union( view, m_extent ) ))
                    g.FillRectangle( brush, view );

            if (m_diagram.ShowGrid)
                using (SolidBrush dot = new SolidBrush( m_diagram.GridColor ))
                    for (float x = (float)Math.Floor( view.X / GridSize ) * GridSize; x < view.Right; x += GridSize)
                        for (float y = (float)Math.Floor( view.Y / GridSize ) * GridSize; y < view.Bottom; y += GridSize)
                            g.FillRectangle( dot, x, y, pixel, pixel );

            foreach (DiagramItem item in m_diagram.Items)
                item.Draw( g, pixel, item is DiagramLink && m_diagram.Selection.m_links.Contains( (DiagramLink)item ) );

            using (Pen pen = new Pen( Color.RoyalBlue, pixel ) { DashStyle = DashStyle.Dash })
            {
                foreach (DiagramNode node in m_diagram.Selection.Nodes)
                {
                    RectangleF r = node.Bounds;
                    r.Inflate( 3 * pixel, 3 * pixel );
                    g.DrawRectangle( pen, r.X, r.Y, r.Width, r.Height );
                    foreach (PointF c in new[] { r.Location, new PointF( r.Right, r.Top ), new PointF( r.Right, r.Bottom ), new PointF( r.Left, r.Bottom ) })
                        g.FillRectangle( Brushes.RoyalBlue, c.X - 3 * pixel, c.Y - 3 * pixel, 6 * pixel, 6 * pixel );
                }
                if (m_drag == Drag.Link)
                    g.DrawLine( pen, LinkStart(), m_mouseDoc );
            }
        }

        private PointF LinkStart()
        {
            TableNode table = (TableNode)m_dragNode;
            foreach (AnchorPoint anchor in table.Anchors( m_linkRow ))
                if (anchor.m_out)
                    return table.AnchorPosition( m_linkRow, anchor );
            return m_downDoc;
        }

        protected override void OnMouseDown( MouseEventArgs e )
        {
            base.OnMouseDown( e );
            Focus();
            m_toolTipText = null;
            m_toolTip.Hide( this );
            if (e.Button != MouseButtons.Left)
                return;
            PointF p = ClientToDoc( e.Location );
            m_downClient = e.Location;
            m_downDoc = m_mouseDoc = p;
            m_dragNode = m_diagram.GetNodeAt( p, false );
            TableNode table = m_dragNode as TableNode;
            m_linkRow = table != null && Behavior == Behavior.LinkShapes ? table.AnchorRowAt( p, true, Math.Max( 2f, 6 / PixelsPerMm ) ) : -1;
            if (m_linkRow >= 0)
            {
                m_drag = Drag.Link;
                return;
            }
            if (m_dragNode != null)
            {
                m_diagram.Select( m_dragNode );
                m_dragStart = m_dragNode.Bounds;
                m_drag = Drag.Pending;
            }
            else
            {
                m_diagram.Select( m_diagram.GetLinkAt( p, 4 / PixelsPerMm ) );
                m_drag = Drag.None;
            }
        }

        protected override void OnMouseMove( MouseEventArgs e )
        {
            base.OnMouseMove( e );
            PointF p = ClientToDoc( e.Location );
            m_mouseDoc = p;
            if (m_drag == Drag.Pending && ( Math.Abs( e.X - m_downClient.X ) > 2 || Math.Abs( e.Y - m_downClient.Y ) > 2 ))
                m_drag = Drag.Move;
            if (m_drag == Drag.Move)
                m_dragNode.Bounds = new RectangleF( m_dragStart.X + p.X - m_downDoc.X, m_dragStart.Y + p.Y - m_downDoc.Y, m_dragStart.Width, m_dragStart.Height );
            else if (m_drag == Drag.Link)
                Invalidate();
            // Mono's ToolTip.Show needs the view to sit on a form, and a view whose tab was just
            // closed can still get a mouse move
            else if (ShowToolTips && e.Button == MouseButtons.None && TopLevelControl is Form)
            {
                DiagramItem item = (DiagramItem)m_diagram.GetNodeAt( p, true ) ?? m_diagram.GetLinkAt( p, 4 / PixelsPerMm );
                string text = item != null ? item.ToolTip : null;
                if (text != m_toolTipText)
                {
                    m_toolTipText = text;
                    if (string.IsNullOrEmpty( text ))
                        m_toolTip.Hide( this );
                    else
                        m_toolTip.Show( text, this, e.X + 12, e.Y + 18, 5000 );
                }
            }
        }

        protected override void OnMouseLeave( EventArgs e )
        {
            base.OnMouseLeave( e );
            m_toolTipText = null;
            m_toolTip.Hide( this );
        }

        protected override void OnMouseUp( MouseEventArgs e )
        {
            base.OnMouseUp( e );
            if (e.Button != MouseButtons.Left)
                return;
            PointF p = ClientToDoc( e.Location );
            Drag drag = m_drag;
            m_drag = Drag.None;
            if (drag == Drag.Move)
            {
                Diagram_Changed( this, EventArgs.Empty );
                m_diagram.RaiseNodeModified( m_dragNode, p );
            }
            else if (drag == Drag.Pending)
                m_diagram.RaiseNodeClicked( m_dragNode, p );
            else if (drag == Drag.Link)
            {
                m_diagram.TryLink( (TableNode)m_dragNode, m_linkRow, m_diagram.GetNodeAt( p, false ), p );
                Invalidate();
            }
        }

        protected override void OnMouseDoubleClick( MouseEventArgs e )
        {
            base.OnMouseDoubleClick( e );
            m_drag = Drag.None;
            if (e.Button != MouseButtons.Left)
                return;
            PointF p = ClientToDoc( e.Location );
            DiagramItem item = (DiagramItem)m_diagram.GetNodeAt( p, false ) ?? m_diagram.GetLinkAt( p, 4 / PixelsPerMm );
            if (item != null)
                m_diagram.RaiseDoubleClick( item, p );
        }

        protected override void OnKeyDown( KeyEventArgs e )
        {
            base.OnKeyDown( e );
            if (e.KeyCode == Keys.Delete && Enabled)
                m_diagram.DeleteSelection();
        }

        protected override void Dispose( bool disposing )
        {
            if (disposing)
            {
                m_diagram.Changed -= Diagram_Changed;
                m_toolTip.Dispose();
            }
            base.Dispose( disposing );
        }
    }
}
