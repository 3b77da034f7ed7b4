// Stand-in for the MindFusion.Diagramming WinForms library: the diagram model, its settings and events.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace MindFusion.Diagramming
{
    public partial class Diagram
    {
        internal static readonly Font DefaultFont = new Font( "Microsoft Sans Serif", 4f, GraphicsUnit.World );

        private readonly DiagramItemCollection m_items = new DiagramItemCollection();
        private readonly DiagramNodeCollection m_nodes = new DiagramNodeCollection();
        private readonly DiagramLinkCollection m_links = new DiagramLinkCollection();
        private readonly Selection m_selection = new Selection();
        private readonly Factory m_factory;
        internal readonly List<Group> m_groups = new List<Group>();

        /// <summary>Raised whenever something visible changes, so views can repaint.</summary>
        internal event EventHandler Changed;

        public Diagram()
        {
            m_items.m_owner = m_nodes.m_owner = m_links.m_owner = this;
            m_factory = new Factory( this );
            Bounds = new RectangleF( 0, 0, 210, 297 );
            Font = DefaultFont;
            GridColor = Color.LightGray;
            AllowSelfLoops = true;
            AllowUnanchoredLinks = true;
            AllowLinksRepeat = true;
        }

        public event NodeEventHandler NodeModified;
        public event NodeEventHandler NodeSelected;
        public event NodeEventHandler NodeClicked;
        public event NodeEventHandler NodeDoubleClicked;
        public event NodeValidationEventHandler NodeDeleting;
        public event LinkEventHandler LinkSelected;
        public event LinkEventHandler LinkDeselected;
        public event LinkEventHandler LinkDoubleClicked;
        public event EditNodeTextEventHandler NodeTextEdited;

        public DiagramItemCollection Items { get { return m_items; } }
        public DiagramNodeCollection Nodes { get { return m_nodes; } }
        public DiagramLinkCollection Links { get { return m_links; } }
        public Selection Selection { get { return m_selection; } }
        public Factory Factory { get { return m_factory; } }
        public DiagramItem ActiveItem { get; private set; }
        public object Tag { get; set; }

        public RectangleF Bounds { get; set; }
        public MindFusion.Drawing.Brush BackBrush { get; set; }
        public Color GridColor { get; set; }
        public bool ShowGrid { get; set; }
        public Font Font { get; set; }
        public bool AllowSelfLoops { get; set; }
        public bool AllowLinksRepeat { get; set; }
        /// <summary>When false, links can only end at anchor points.</summary>
        public bool AllowUnanchoredLinks { get; set; }
        /// <summary>Links always join two nodes here; a link drawn to empty space is dropped.</summary>
        public bool AllowUnconnectedLinks { get; set; }
        public SnapToAnchor SnapToAnchor { get; set; }
        public LinkStyle LinkStyle { get; set; }
        public short LinkSegments { get; set; }
        public bool RoundedLinks { get; set; }
        public bool RouteLinks { get; set; }
        public ShadowsStyle ShadowsStyle { get; set; }
        public bool ShowDisabledHandles { get; set; }
        public float ContainerMargin { get; set; }
        public SizeF ContainerMinimumSize { get; set; }
        public object Interaction { get; set; }
        public string TableCaption { get; set; }

        private static readonly ConditionalWeakTable<Font, Font> s_worldFonts = new ConditionalWeakTable<Font, Font>();

        /// <summary>The font sized in document millimetres, as drawing happens under a scale transform.</summary>
        internal static Font WorldFont( Font font )
        {
            if (font.Unit == GraphicsUnit.World)
                return font;
            return s_worldFonts.GetValue( font, f => new Font( f.FontFamily, f.SizeInPoints * 25.4f / 72f, f.Style, GraphicsUnit.World ) );
        }

        internal void Repaint()
        {
            if (Changed != null)
                Changed( this, EventArgs.Empty );
        }

        internal void AddItem( DiagramItem item )
        {
            if (item.m_diagram == this)
                return;
            item.m_diagram = this;
            m_items.m_list.Add( item );
            if (item is DiagramNode)
                m_nodes.m_list.Add( (DiagramNode)item );
            else
                m_links.m_list.Add( (DiagramLink)item );
            Repaint();
        }

        /// <summary>Removing a node also removes its links, and the items of its group when AutoDeleteItems is set.</summary>
        internal void RemoveItem( DiagramItem item )
        {
            if (item.m_diagram != this)
                return;
            item.m_diagram = null;
            m_items.m_list.Remove( item );
            m_selection.Nodes.m_list.Remove( item as DiagramNode );
            m_selection.m_links.Remove( item as DiagramLink );
            if (ActiveItem == item)
                ActiveItem = null;
            if (item is DiagramNode)
            {
                m_nodes.m_list.Remove( (DiagramNode)item );
                foreach (DiagramLink link in m_links.m_list.ToArray())
                    if (link.Origin == item || link.Destination == item)
                        RemoveItem( link );
            }
            else
                m_links.m_list.Remove( (DiagramLink)item );

            if (item.m_masterGroup != null)
                item.m_masterGroup.Detach( item );
            Group group = item.m_subGroup;
            if (group != null)
            {
                m_groups.Remove( group );
                item.m_subGroup = null;
                foreach (DiagramItem attached in group.m_items.ToArray())
                {
                    group.Detach( attached );
                    if (group.AutoDeleteItems)
                        RemoveItem( attached );
                }
            }
            Repaint();
        }

        internal void Clear()
        {
            foreach (DiagramItem item in m_items.m_list.ToArray())
                RemoveItem( item );
            m_groups.Clear();
        }

        /// <summary>Topmost node under p; locked nodes only when includeLocked.</summary>
        internal DiagramNode GetNodeAt( PointF p, bool includeLocked )
        {
            for (int i = m_items.Count - 1; i >= 0; i--)
            {
                DiagramNode node = m_items[ i ] as DiagramNode;
                if (node != null && ( includeLocked || !node.Locked ) && node.ContainsPoint( p ))
                    return node;
            }
            return null;
        }

        internal DiagramLink GetLinkAt( PointF p, float tolerance )
        {
            for (int i = m_items.Count - 1; i >= 0; i--)
            {
                DiagramLink link = m_items[ i ] as DiagramLink;
                if (link != null && link.HitTest( p, tolerance ))
                    return link;
            }
            return null;
        }

        /// <summary>Makes item the only selected item (null clears the selection).</summary>
        internal void Select( DiagramItem item )
        {
            if (item != null && m_selection.Contains( item ))
            {
                ActiveItem = item;
                return;
            }
            foreach (DiagramLink link in m_selection.m_links.ToArray())
            {
                m_selection.m_links.Remove( link );
                if (LinkDeselected != null)
                    LinkDeselected( this, new LinkEventArgs( link ) );
            }
            // Deselected nodes raise no event here, unlike links; MindFusion raises NodeDeselected
            // for them.
            m_selection.Nodes.m_list.Clear();
            ActiveItem = item;
            if (item is DiagramNode)
            {
                m_selection.Nodes.m_list.Add( (DiagramNode)item );
                if (NodeSelected != null)
                    NodeSelected( this, new NodeEventArgs( (DiagramNode)item, ( (DiagramNode)item ).Bounds.Location ) );
            }
            else if (item is DiagramLink)
            {
                m_selection.m_links.Add( (DiagramLink)item );
                if (LinkSelected != null)
                    LinkSelected( this, new LinkEventArgs( (DiagramLink)item ) );
            }
            Repaint();
        }

        /// <summary>Deletes the selected items the user may delete; NodeDeleting can veto each node.</summary>
        internal void DeleteSelection()
        {
            foreach (DiagramNode node in m_selection.Nodes.m_list.ToArray())
            {
                if (node.Locked)
                    continue;
                NodeValidationEventArgs e = new NodeValidationEventArgs( node );
                if (NodeDeleting != null)
                    NodeDeleting( this, e );
                if (!e.Cancel)
                    RemoveItem( node );
            }
            foreach (DiagramLink link in m_selection.m_links.ToArray())
                RemoveItem( link );
        }

        /// <summary>Creates a link from a row of origin to the row of destination nearest p, if the diagram's rules allow it.</summary>
        internal DiagramLink TryLink( TableNode origin, int originRow, DiagramNode target, PointF p )
        {
            TableNode destination = target as TableNode;
            if (destination == null || ( destination == origin && !AllowSelfLoops ))
                return null;
            int row = destination.AnchorRowAt( p, false, 0 );
            if (row < 0 && AllowUnanchoredLinks)
                row = destination.RowAt( p );
            if (row < 0 && !AllowUnanchoredLinks)
                return null;
            if (!AllowLinksRepeat)
                foreach (DiagramLink l in m_links)
                    if (l.Origin == origin && l.OriginIndex == originRow && l.Destination == destination && l.DestinationIndex == row)
                        return null;
            return m_factory.CreateDiagramLink( origin, originRow, destination, row );
        }

        internal void RaiseNode( NodeEventHandler handler, DiagramNode node, PointF p )
        {
            if (handler != null)
                handler( this, new NodeEventArgs( node, p ) );
        }

        internal void RaiseNodeModified( DiagramNode node, PointF p ) { RaiseNode( NodeModified, node, p ); }
        internal void RaiseNodeClicked( DiagramNode node, PointF p ) { RaiseNode( NodeClicked, node, p ); }

        internal void RaiseDoubleClick( DiagramItem item, PointF p )
        {
            ActiveItem = item;
            if (item is DiagramNode)
                RaiseNode( NodeDoubleClicked, (DiagramNode)item, p );
            else if (LinkDoubleClicked != null)
                LinkDoubleClicked( this, new LinkEventArgs( (DiagramLink)item ) );
        }
    }
}
