/*
 * Shows one function's diagram as a document tab. The constructor wraps the function in a Drawing,
 * makes its DiagramView the tab's client, and then either loads the saved XML or seeds a start
 * node linked to an end node. Nodes are built through NodeFactory, which reads the diagram back
 * through the Diagram property, so m_drawing must be assigned before AddNode runs. Embedded tabs
 * are zoomed out and disabled after loading.
 */
using MindFusion.Diagramming;
using Nevron.UI.WinForm.Controls;
using System;
using System.Drawing;
using System.Windows.Forms;
using talvaRel.BLL;
using talvaRel.Classes.Node;
using talvaRel.Events;

namespace talvaRel.Classes.Drawing
{
    /// <summary>
    /// A tabbed drawing container.
    /// </summary>
    public class DrawingTab : NUIDocument
    {
        protected Drawing m_drawing;

        public DrawingTab( ref dtoFunction function, bool embedded )
        {
            // An unnamed function gets a generated title, and the embedded branch below replaces
            // it anyway.
            this.Text = function.Name != null ? function.Name : Utils.GetNextName( "drawing" );
            m_drawing = new Drawing( ref function, true );
            m_drawing.DiagramView.MouseClick += DiagramView_MouseClick;
            this.Client = m_drawing.DiagramView;
            this.Client.Dock = DockStyle.Fill;

            this.Client.Tag = function.ElementGuid;

            try
            {
                this.Tag = function.ElementGuid;
                this.Client.Tag = function.ElementGuid;

                if (function.DrawingXml != null)
                {
                    // The stored bytes are decoded as ASCII before loading, so the saved XML is
                    // read as single-byte text.
                    m_drawing.LoadFromString( System.Text.Encoding.ASCII.GetString( function.DrawingXml ));
                }
                else
                {
                    // default drawing
                    Node.Node startNode = AddNode( "start", "start", new PointF( 20, 20 ) );
                    Node.Node endNode = AddNode( "end1", "end", new PointF( 180, 150 ) );
                    // Both AddNode calls have already put their nodes into the diagram, so only
                    // the link needs adding here.
                    DiagramLink link = new DiagramLink( m_drawing, startNode, endNode );
                    m_drawing.Links.Add( link );
                }
            }
            catch (Exception ex)
            {
                // A failed load or seed is only logged, and the tab is still built with whatever
                // the diagram holds.
                Globals.Message.Log( ex );
            }

            if (embedded == true)
            {
                m_drawing.DiagramView.ZoomFactor = 50f;
                m_drawing.DiagramView.Enabled = false;
                Text = _T( "Drawing [read-only]" );
            }
        }

        private void DiagramView_MouseClick( object sender, MouseEventArgs e )
        {
            EventsDiagram.Diagramview_MouseClick( sender, e );
        }

        public Drawing Diagram
        {
            get { return m_drawing; }
        }

        #region Adders
        /// <summary>
        /// A method - add the node to the diagram. This will include images, editor events etc.
        /// </summary>
        public Node.Node AddNode( string name, string type, PointF location )
        {
            // Each call gets a fresh GUID, which Build stores in the node's tag and tooltip.
            Node.Node node = NodeFactory.Build( name, type, "build", this, location, Guid.NewGuid().ToString(), Globals.Active.SelectedSystem.SystemGuid );
            return node;
        }

        #endregion

        #region Subclasses
        private string _T( string text )
        {
            return Globals.Text._T( text );
        }
        #endregion
    }
}
