// Stand-in for the MindFusion.Diagramming WinForms library: diagram event arguments and handlers.
using System;
using System.Drawing;

namespace MindFusion.Diagramming
{
    public delegate void NodeEventHandler( object sender, NodeEventArgs e );
    public delegate void NodeValidationEventHandler( object sender, NodeValidationEventArgs e );
    public delegate void LinkEventHandler( object sender, LinkEventArgs e );
    public delegate void EditNodeTextEventHandler( object sender, EditNodeTextEventArgs e );

    public class NodeEventArgs : EventArgs
    {
        internal NodeEventArgs( DiagramNode node, PointF mousePosition )
        {
            Node = node;
            MousePosition = mousePosition;
        }

        public DiagramNode Node { get; }
        /// <summary>Document coordinates.</summary>
        public PointF MousePosition { get; }
    }

    public class NodeValidationEventArgs : EventArgs
    {
        internal NodeValidationEventArgs( DiagramNode node ) { Node = node; }

        public DiagramNode Node { get; }
        public bool Cancel { get; set; }
    }

    public class LinkEventArgs : EventArgs
    {
        internal LinkEventArgs( DiagramLink link ) { Link = link; }

        public DiagramLink Link { get; }
    }

    /// <summary>Nodes are not edited in place here, so this is never raised.</summary>
    public class EditNodeTextEventArgs : EventArgs
    {
        /// <summary>
        /// The library's version of these arguments carries the node and its text; this one has no
        /// members.
        /// </summary>
        internal EditNodeTextEventArgs() { }
    }
}
