/*
 * Builds a MindFusion diagram for the drawing of one function or one loop DTO, with its own
 * WinForms view to show it. Each constructor stores the DTO and sets Tag to its element guid. It
 * then calls Build to configure the view, the event hooks and the diagram defaults. Last, it loads
 * any saved drawing kept as ASCII bytes in DrawingXml. View and diagram events go to static
 * handlers in Shell.Events.EventsDiagram, and the public members expose the view, a display name
 * and the guids of variable tables.
 */
using MindFusion.Diagramming;
using MindFusion.Diagramming.WinForms;
using MindFusion.Drawing;
using Newtonsoft.Json;
using PlatformInterface;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Net.Http;
using System.Text;
using System.Windows.Forms;
using UxDto;

namespace Shell.Classes.Drawing
{
    public class Drawing: MindFusion.Diagramming.Diagram
    {

        #region member variables    

        /// <summary>
        /// Each constructor sets only its own DTO field and leaves the other null, so Build and
        /// Name tell the two kinds of drawing apart by null checks.
        /// </summary>
        private uxDtoLoop m_loop=null;
        private uxDtoFunction m_function=null;
        private DiagramView m_diagramview = null;
        private string m_type = "";
        #endregion

        #region Constructors  
/// <summary>
/// Steps run in a fixed order: the DTO field is set first because Build reads it for TableCaption,
/// then the pen widths are set, and the saved drawing is loaded last. The function is only read
/// here despite being passed by ref.
/// </summary>
public Drawing(ref uxDtoFunction function, bool allowDrop = true)
        {
            m_function = function;
            m_type = function.Type;
            Tag = function.ElementGuid;
            Build(allowDrop);

            LinkPen.Width = DrawingUtil.PenWidth;
            ShapePen.Width = DrawingUtil.PenWidth;
            TablePen.Width = DrawingUtil.PenWidth;

            try
            { 
                // A null or empty byte array keeps the fresh diagram from Build. A load failure is
                // logged rather than thrown, so the caller still gets a usable diagram.
                if(function.DrawingXml!=null &&function.DrawingXml.Length>0)
                {
                    LoadFromString(Encoding.ASCII.GetString(function.DrawingXml));
                    // Tag is assigned again after loading so the diagram keeps the DTO's guid
                    // whatever the loaded content sets.
                    Tag = function.ElementGuid;
                }            
            }

            catch (Exception ex)
            { Globals.Message.Log(ex); }


        }

        /// <summary>
        /// Same sequence as the function constructor, except that the pen widths are left at their
        /// defaults.
        /// </summary>
        public Drawing(ref uxDtoLoop loop, bool allowDrop = true)
        {
            m_loop = loop;
            m_type = loop.Type;
            Tag = loop.ElementGuid;
            Build(allowDrop);

            try{ 
                if(loop.DrawingXml!=null &&loop.DrawingXml.Length>0)
                {
                    LoadFromString(Encoding.ASCII.GetString(loop.DrawingXml));
                    Tag = loop.ElementGuid;
                }            
            }
            catch (Exception ex)
            { Globals.Message.Log(ex); }
    }

        /// <summary>
        /// Called once from each constructor; it creates the view that this diagram owns and points
        /// that view back at this diagram.
        /// </summary>
        private void Build(bool allowDrop=true)
        {
            float fSize = 4.000000F;
            System.Drawing.Point charBStartPoint = new System.Drawing.Point(10, 10);
            System.Drawing.Size charBSize = new System.Drawing.Size(300, 300);
            this.m_diagramview = new MindFusion.Diagramming.WinForms.DiagramView();

            // Set Viewer Properties 
            m_diagramview.ModificationStart = ModificationStart.AutoHandles;  
            // The handlers are static, so they have to find the affected diagram from the event
            // sender or arguments.
            m_diagramview.DragDrop +=new DragEventHandler(Shell.Events.EventsDiagram.Diagramview_DragDrop);
            m_diagramview.DragOver +=new DragEventHandler(Shell.Events.EventsDiagram.Diagramview_DragOver);
            m_diagramview.MouseClick += new MouseEventHandler(Shell.Events.EventsDiagram.Diagramview_MouseClick);

            this.m_diagramview.DefaultControlType = typeof(System.Windows.Forms.RichTextBox);
            this.m_diagramview.ControlHandlesStyle = ((MindFusion.Diagramming.HandlesStyle)(HandlesStyle.HatchHandles));
            this.m_diagramview.ControlMouseAction = ((MindFusion.Diagramming.ControlMouseAction)(ControlMouseAction.SelectNode));
            this.m_diagramview.InplaceEditFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_diagramview.ZoomFactor = 80F;
            this.m_diagramview.Location = new System.Drawing.Point(95, 62);
            this.m_diagramview.MiddleButtonActions = ((MindFusion.Diagramming.MouseButtonActions)(MouseButtonActions.None));
            // This assignment replaces the AutoHandles value set above, so modification starts
            // only on selected items.
            this.m_diagramview.ModificationStart = ((MindFusion.Diagramming.ModificationStart)(ModificationStart.SelectedOnly));
            this.m_diagramview.PrintOptions.HyperLinkStyle = ((MindFusion.Diagramming.HyperLinkStyle)(HyperLinkStyle.Rectangle));
            this.m_diagramview.PrintOptions.HyperLinkTarget = "_self";
            this.m_diagramview.PrintOptions.RenderTarget = ((MindFusion.Diagramming.RenderTarget)(RenderTarget.Printer));
            this.m_diagramview.PrintOptions.TargetView = null;
            this.m_diagramview.PrintOptions.VisibleRect = new System.Drawing.RectangleF(charBStartPoint, charBSize);
            this.m_diagramview.ShowToolTips = true;
            this.m_diagramview.Size = new System.Drawing.Size(256, 256);
            this.m_diagramview.Dock = DockStyle.Fill;
            this.m_diagramview.AllowDrop = allowDrop;
            this.m_diagramview.Behavior = ((MindFusion.Diagramming.Behavior)(Behavior.Modify));
            // Binds the view to this diagram; VariableGuids reads nodes through this link.
            this.m_diagramview.Diagram = this;

            NodeModified += Shell.Events.EventsDiagram.Diagram_NodeMoved;
            NodeSelected += Shell.Events.EventsDiagram.Diagram_NodeSelected;
            LinkSelected += Shell.Events.EventsDiagram.Diagram_LinkSelected;
            LinkDeselected += Shell.Events.EventsDiagram.Diagram_LinkDeselected;
            this.LinkDoubleClicked += new MindFusion.Diagramming.LinkEventHandler(Shell.Events.EventsDiagram.Diagram_LinkDoubleClicked);
            this.NodeClicked += new MindFusion.Diagramming.NodeEventHandler(Shell.Events.EventsDiagram.Diagram_NodeClicked);
            NodeDoubleClicked += Shell.Events.EventsDiagram.Diagram_NodeDoubleClicked;
            NodeDeleting += Shell.Events.EventsDiagram.Diagram_NodeDeleting;
            NodeTextEdited += Shell.Events.EventsDiagram.Diagram_NodeTextEdited;

            // Set Diagram Properies
            this.Bounds = new System.Drawing.RectangleF(charBStartPoint, charBSize);
            this.ContainerMargin = 10F;
            this.ContainerMinimumSize = new System.Drawing.SizeF(50F, 40F);
            // A size of 4 in World units is measured in diagram units, so text scales with the
            // zoom factor of 80.
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", fSize, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
            this.Interaction = ((MindFusion.Diagramming.InteractionState)(null));
            this.LinkSegments = ((short)(2));
            this.LinkStyle = ((MindFusion.Diagramming.LinkStyle)(LinkStyle.Cascading));
            this.RouteLinks = true;
            this.ShowGrid = true;
            this.GridColor = Color.Black;
            MindFusion.Drawing.LinearGradientBrush brsh = new MindFusion.Drawing.LinearGradientBrush(Color.LightSteelBlue, Color.White, 90);
            this.BackBrush = brsh;
            this.ShowDisabledHandles = false;
            this.AllowUnanchoredLinks = false;
            this.AllowUnconnectedLinks = false;
            this.AllowLinksRepeat = true;
            this.RoundedLinks = true;
            this.AllowSelfLoops = false;
            // At most one DTO field is set, so only one of these captions applies; with neither
            // set, the default caption stays.
            if (m_function != null)
                this.TableCaption = m_function.LibraryFunctionName;
            if (m_loop != null)
                this.TableCaption = m_loop.Name;

            this.SnapToAnchor = ((MindFusion.Diagramming.SnapToAnchor)(SnapToAnchor.OnCreateOrModify));
            this.ShadowsStyle = ((MindFusion.Diagramming.ShadowsStyle)(ShadowsStyle.OneLevel));
        }

        #endregion
        #region Public interface

        /// <summary>
        /// Walks the nodes in diagram order and keeps the ElementGuid of each TableNode whose Tag
        /// is a uxDtoTagType with Value "variable". Other nodes are skipped, duplicates are kept,
        /// and an empty list comes back when nothing matches. For example, three table nodes of
        /// which two are tagged "variable" give two guids.
        /// </summary>
        public List<string> VariableGuids
        {
            get
            {
                List<string> guids = new List<string>();
                foreach (MindFusion.Diagramming.DiagramNode node in m_diagramview.Diagram.Nodes)
                {
                    if (node is MindFusion.Diagramming.TableNode)
                    {
                        MindFusion.Diagramming.TableNode nd = node as MindFusion.Diagramming.TableNode;
                        if (nd.Tag != null && nd.Tag is uxDtoTagType)
                        {
                            uxDtoTagType tag = (nd.Tag as uxDtoTagType);
                            if (tag.Value == "variable")
                                guids.Add(tag.ElementGuid);
                        }
                    }
                }
                return guids;
            }
        }
        public DiagramView DiagramView
        {
            get { return m_diagramview; }
        }

        /// <summary>
        /// Prefers the loop's name, falls back to the function's, and returns an empty string when
        /// neither is set.
        /// </summary>
        public string Name
        {
            get
            {
                if (m_loop != null) return m_loop.Name;
                if (m_function != null) return m_function.Name;
                return "";
            }
        }

        /// <summary>
        /// Returns the text of Tag, which the constructors set to the DTO's element guid, or an
        /// empty string when Tag is null.
        /// </summary>
        public String ToString()
        {
            if (Tag == null)
                return string.Empty;

            return Tag.ToString();
        }
        

        #endregion
    }

}
