// Stand-in for the MindFusion.Diagramming WinForms library: item collections, selection, factory, groups and anchors.
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace MindFusion.Diagramming
{
    /// <summary>
    /// A list of items; when it belongs to a diagram, Add and Remove go through the diagram so
    /// Items, Nodes and Links stay in step.
    /// </summary>
    public class DiagramItemList<T> : IEnumerable<T> where T : DiagramItem
    {
        internal readonly List<T> m_list = new List<T>();
        internal Diagram m_owner;

        public int Count { get { return m_list.Count; } }

        public T this[int index] { get { return m_list[index]; } }

        public void Add( T item )
        {
            if (m_owner != null)
                m_owner.AddItem( item );
            else
                m_list.Add( item );
        }

        public void Remove( T item )
        {
            if (m_owner != null)
                m_owner.RemoveItem( item );
            else
                m_list.Remove( item );
        }

        public IEnumerator<T> GetEnumerator() { return m_list.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class DiagramItemCollection : DiagramItemList<DiagramItem> { }

    public class DiagramNodeCollection : DiagramItemList<DiagramNode> { }

    public class DiagramLinkCollection : DiagramItemList<DiagramLink> { }

    public class PointCollection
    {
        private readonly List<PointF> m_points;

        internal PointCollection( List<PointF> points ) { m_points = points; }

        public int Count { get { return m_points.Count; } }

        public PointF this[int index] { get { return m_points[index]; } }
    }

    public class Selection
    {
        private readonly DiagramNodeCollection m_nodes = new DiagramNodeCollection();
        internal readonly List<DiagramLink> m_links = new List<DiagramLink>();

        public DiagramNodeCollection Nodes { get { return m_nodes; } }

        internal bool Contains( DiagramItem item )
        {
            return m_nodes.m_list.Contains( item as DiagramNode ) || m_links.Contains( item as DiagramLink );
        }
    }

    public class Factory
    {
        private readonly Diagram m_diagram;

        internal Factory( Diagram diagram ) { m_diagram = diagram; }

        /// <summary>Creates a row-to-row link and adds it to the diagram.</summary>
        public DiagramLink CreateDiagramLink( TableNode origin, int originRow, TableNode destination, int destinationRow )
        {
            DiagramLink link = new DiagramLink( m_diagram, origin, destination );
            link.OriginIndex = originRow;
            link.DestinationIndex = destinationRow;
            m_diagram.AddItem( link );
            return link;
        }

        public Group CreateGroup( DiagramItem mainItem )
        {
            Group group = new Group( mainItem );
            m_diagram.m_groups.Add( group );
            return group;
        }
    }

    /// <summary>
    /// Items attached to a corner of the main item keep their offset from that corner when the
    /// main node moves. Corners: 0 top-left, 1 top-right, 2 bottom-right, 3 bottom-left.
    /// </summary>
    public class Group
    {
        internal readonly DiagramItem m_main;
        internal readonly List<DiagramItem> m_items = new List<DiagramItem>();
        internal readonly List<int> m_corners = new List<int>();
        private readonly List<SizeF> m_offsets = new List<SizeF>();

        internal Group( DiagramItem mainItem )
        {
            m_main = mainItem;
            mainItem.m_subGroup = this;
        }

        public bool AutoDeleteItems { get; set; }

        public void AttachToCorner( DiagramItem item, int corner )
        {
            DiagramNode node = item as DiagramNode;
            PointF c = Corner( ( m_main as DiagramNode ).Bounds, corner );
            m_items.Add( item );
            m_corners.Add( corner );
            m_offsets.Add( node == null ? SizeF.Empty : new SizeF( node.Bounds.X - c.X, node.Bounds.Y - c.Y ) );
            item.m_masterGroup = this;
        }

        internal void Detach( DiagramItem item )
        {
            int i = m_items.IndexOf( item );
            if (i < 0)
                return;
            m_items.RemoveAt( i );
            m_corners.RemoveAt( i );
            m_offsets.RemoveAt( i );
            item.m_masterGroup = null;
        }

        internal void MainMoved( RectangleF bounds )
        {
            for (int i = 0; i < m_items.Count; i++)
            {
                DiagramNode node = m_items[ i ] as DiagramNode;
                if (node == null)
                    continue;
                PointF c = Corner( bounds, m_corners[ i ] );
                node.Bounds = new RectangleF( c + m_offsets[ i ], node.Bounds.Size );
            }
        }

        private static PointF Corner( RectangleF r, int corner )
        {
            switch (corner)
            {
                case 1: return new PointF( r.Right, r.Top );
                case 2: return new PointF( r.Right, r.Bottom );
                case 3: return new PointF( r.Left, r.Bottom );
                default: return r.Location;
            }
        }
    }

    /// <summary>
    /// x and y are percentages of the row; on a table row an incoming-only anchor sits in the first
    /// column and an outgoing-only one in the last column.
    /// </summary>
    public class AnchorPoint
    {
        internal readonly short m_x, m_y;
        internal readonly bool m_in, m_out;
        internal readonly Color m_color;
        internal readonly int m_markStyle;

        public AnchorPoint( short x, short y, bool allowIncoming, bool allowOutgoing, Color color, int markStyle )
        {
            m_x = x;
            m_y = y;
            m_in = allowIncoming;
            m_out = allowOutgoing;
            m_color = color;
            m_markStyle = markStyle;
        }

        public AnchorPoint Clone()
        {
            return new AnchorPoint( m_x, m_y, m_in, m_out, m_color, m_markStyle );
        }
    }

    public class AnchorPattern
    {
        internal readonly AnchorPoint[] m_points;

        public AnchorPattern( AnchorPoint[] points ) { m_points = points ?? new AnchorPoint[ 0 ]; }
    }
}
