/*
 * Holds application-wide UI state as static members. These are lazily created shared fonts, the
 * property grid, the gallery panel and the toolbox pane, plus references to the main form, status
 * bar, docking panels, output boxes and command managers. Those references stay null until other
 * code assigns them. SetObject takes a selection from a tree view or a drawing, looks up the
 * matching Element by guid through a short-lived PlatformDAL, and shows it in the property grid.
 * The Pin methods auto-hide or redock the docking panels, so those panels must be assigned before
 * any Pin method runs.
 */
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

using Nevron.UI;
using Nevron.Drawing;
using Nevron.UI.WinForm.Controls;
using Nevron.UI.WinForm.Docking;
using talvaRel;
using talvaRel.UX.Controls;
using talvaRel.Model;

namespace Globals
{
    public static class Forms
    {
        /// <summary>
        /// Created on the first read of MainFont and then shared by every caller, so no caller may
        /// dispose it.
        /// </summary>
        private static Font m_mainfont;
        public static int DefaultZoomFactor = 80;

        public static Font MainFont
        {
            get
            {
                // Lazy creation; it is not locked, so two threads reading at once could each
                // create a font.
                if (m_mainfont == null)
                    m_mainfont = new Font("Microsoft Sans Serif", 10);

                return m_mainfont;
            }
        }


        private static Font m_statusbarfont;
        public static Font StatusBarFont
        {
            get
            {
                // Same lazy pattern as MainFont but at 8 points, kept in its own field so both
                // fonts can live side by side.
                if (m_statusbarfont == null)
                    m_statusbarfont = new Font("Microsoft Sans Serif", 8F);

                return m_statusbarfont;
            }
        }

        /// <summary>
        /// Chooses what the property grid shows. A tree view with exactly one selected node, or a
        /// drawing whose first selected node is a table node with a TagType tag, is resolved to an
        /// Element by guid. Anything else, including tree views with zero or several selected
        /// nodes, goes to the final assignment unchanged.
        /// </summary>
        public static void SetObject(object obj)
        {
            if (obj is NTreeViewEx)
            {
                NTreeViewEx treeView = obj as NTreeViewEx;
                // SelectedNodes is checked for null before Length, so a tree view with no
                // selection array falls through to the final assignment.
                if (treeView.SelectedNodes != null && treeView.SelectedNodes.Length == 1)
                {
                    NTreeNode treeNode = treeView.SelectedNodes[0];
                    // Toolbox leaves carry a dtoTag, whose ToString is the element guid.
                    if (treeNode.Tag != null && (treeNode.Tag is string || treeNode.Tag is talvaRel.BLL.dtoTag))
                    {
                        // For a string tag the guid is the string itself; for a dtoTag it relies
                        // on ToString, as the comment above notes.
                        string guid = treeNode.Tag.ToString();

                        using (PlatformDAL<Element> dal = new PlatformDAL<Element>())
                        {
                            // The lookup runs inside the using block so the DAL is disposed after
                            // this single query; FirstOrDefault yields null when no element has
                            // this guid.
                            Element element = dal.Table.Where(el => el.ElementGuid == guid).FirstOrDefault();
                            if (element != null)
                            {
                                PPropertyGrid.Title = element.Name + ":" + element.GetType().ToString();
                                PPropertyGrid.Grid.SelectedObject = element;
                            }
                            else
                            {
                                // With no matching element the raw guid string is shown, and the
                                // title pairs the node text with the string type name.
                                PPropertyGrid.Title = treeNode.Text + ":" + guid.GetType().ToString();
                                PPropertyGrid.Grid.SelectedObject = guid;
                            }
                        }

                        // Returning here keeps the final assignment from replacing the element or
                        // guid with the tree view itself.
                        return;
                    }
                }
            }
            else if (obj is talvaRel.Classes.Drawing.Drawing)
            {
                talvaRel.Classes.Drawing.Drawing drawing = obj as talvaRel.Classes.Drawing.Drawing;
                // Only the first selected node is examined, even when several are selected.
                if (drawing.Selection.Nodes.Count > 0 &&
                    drawing.Selection.Nodes[0] is MindFusion.Diagramming.TableNode)
                {
                    MindFusion.Diagramming.TableNode tableNode = drawing.Selection.Nodes[0] as MindFusion.Diagramming.TableNode;
                    if (tableNode.Tag != null && tableNode.Tag is talvaRel.BLL.TagType)
                    {
                        var tag = tableNode.Tag as talvaRel.BLL.TagType;

                        using (PlatformDAL<Element> dal = new PlatformDAL<Element>())
                        {
                            // Matches on the guid held by the tag instead of the node caption.
                            Element element = dal.Table.Where(el => el.ElementGuid == tag.ElementGuid).FirstOrDefault();
                            if (element != null)
                            {
                                PPropertyGrid.Title = element.Name + ":" + element.GetType().ToString();
                                PPropertyGrid.Grid.SelectedObject = element;
                                return;
                            }
                            else
                            {
                                PPropertyGrid.Title = tableNode.CaptionPlainText + ":" + tag.GetType().ToString();
                                PPropertyGrid.Grid.SelectedObject = tag;
                            }
                        }
                    }
                }
            }

            // Fallback for every case not resolved above; the title is left as it was.
            PPropertyGrid.Grid.SelectedObject = obj;
        }

        private static SystemProperties m_PropertyGrid;

        public static SystemProperties PPropertyGrid
        {
            get
            {
                // The grid is created on first access; assigning PPropertyGrid replaces the shared
                // instance for all later callers.
                if (m_PropertyGrid == null)
                    m_PropertyGrid = new SystemProperties();
                return m_PropertyGrid;
            }
            set { m_PropertyGrid = value; }
        }

        private static GalleryPanel m_NewGalleryPanel;
        public static GalleryPanel NewGalleryPanel
        {
            get
            {
                // Creation is deferred until first read; the panel allows multiple selection and
                // dropping. Setting the property to null makes the next read build a fresh panel.
                if (m_NewGalleryPanel == null)
                {
                    m_NewGalleryPanel = new GalleryPanel();
                    m_NewGalleryPanel.SelectionMode = GalleryPanelSelectionMode.Multiple;
                    // The tag is a fixed marker string that handlers can compare against to
                    // identify this panel.
                    m_NewGalleryPanel.Tag = "m_NewGalleryPanel";
                    m_NewGalleryPanel.AllowDrop = true;
                }

                return m_NewGalleryPanel;
            }
            set { m_NewGalleryPanel = value; }
        }

        /// <summary>
        /// Shared current gallery selection; null means nothing is selected.
        /// </summary>
        public static NGalleryItem SelectedNewItem = null;

        public static ZoomControl ZoomControl;

        public static NForm MainForm;

        /// <summary>
        /// The following holders have no lazy creation and return null until the main form or
        /// startup code assigns them.
        /// </summary>
        private static NStatusBarPanel m_StatusBarPanelRight;
        private static NStatusBarPanel m_StatusBarPanelMiddle;
        private static NStatusBarPanel m_StatusBarPanelLeft;
        private static NStatusBar m_StatusBar;
        public static NStatusBarPanel StatusBarPanelRight
        {
            get { return m_StatusBarPanelRight; }
            set { m_StatusBarPanelRight = value; }
        }
        public static NStatusBarPanel StatusBarPanelMiddle
        {
            get { return m_StatusBarPanelMiddle; }
            set { m_StatusBarPanelMiddle = value; }
        }
        public static NStatusBarPanel StatusBarPanelLeft
        {
            get { return m_StatusBarPanelLeft; }
            set { m_StatusBarPanelLeft = value; }
        }
        public static NStatusBar StatusBar
        {
            get { return m_StatusBar; }
            set { m_StatusBar = value; }
        }

        private static NProgressBar m_ProgressBar;
        public static NProgressBar ProgressBar
        {
            get { return m_ProgressBar; }
            set { m_ProgressBar = value; }
        }

        private static NWaitingBar m_WaitingBar;
        public static NWaitingBar WaitingBar
        {
            get { return m_WaitingBar; }
            set { m_WaitingBar = value; }
        }

        private static NDockManager m_DockManager;
        public static NDockManager DockManager
        {
            get { return m_DockManager; }
            set { m_DockManager = value; }
        }

        private static NCommandBarsManager m_CommandBarsManager;
        public static NCommandBarsManager CommandBarsManager
        {
            get { return m_CommandBarsManager; }
            set { m_CommandBarsManager = value; }
        }

        private static NComboBoxCommandContext m_TargetContext;
        public static NComboBoxCommandContext TargetContext
        {
            get { return m_TargetContext; }
            set { m_TargetContext = value; }
        }

        private static NDockingPanel m_PanelProperties;
        private static NDockingPanel m_PanelToolBox;

        public static NDockingPanel PanelProperties
        {
            get { return m_PanelProperties; }
            set { m_PanelProperties = value; }
        }
        public static NDockingPanel PanelToolBox
        {
            get { return m_PanelToolBox; }
            set { m_PanelToolBox = value; }
        }

        private static NDockingPanel m_PanelOutputOutput;
        private static NDockingPanel m_PanelOutputTaskList;

        public static NDockingPanel PanelOutputOutput
        {
            get { return m_PanelOutputOutput; }
            set { m_PanelOutputOutput = value; }
        }
        public static NDockingPanel PanelOutputTaskList
        {
            get { return m_PanelOutputTaskList; }
            set { m_PanelOutputTaskList = value; }
        }

        private static ListView m_TaskListListView;
        public static ListView TaskListListView
        {
            get { return m_TaskListListView; }
            set { m_TaskListListView = value; }
        }

        private static NRichTextBox m_OutputMessageTextBox;
        private static NRichTextBox m_OutputHelpTextBox;
        private static RichTextBox m_OutputOutputTextBox;
        public static NRichTextBox OutputMessageTextBox
        {
            get { return m_OutputMessageTextBox; }
            set { m_OutputMessageTextBox = value; }
        }
        public static NRichTextBox OutputHelpTextBox
        {
            get { return m_OutputHelpTextBox; }
            set { m_OutputHelpTextBox = value; }
        }
        public static RichTextBox OutputOutputTextBox
        {
            get { return m_OutputOutputTextBox; }
            set { m_OutputOutputTextBox = value; }
        }

        private static NNavigationPane m_ToolBoxNavigationPane;

        public static NNavigationPane ToolBoxNavigationPane
        {
            get
            {
                // Unlike the docking panels, the toolbox pane is created on demand, so it exists
                // before it is placed in any container.
                if (m_ToolBoxNavigationPane == null)
                    m_ToolBoxNavigationPane = new NNavigationPane();

                return m_ToolBoxNavigationPane;
            }
            set { m_ToolBoxNavigationPane = value; }
        }

        /// <summary>
        /// Static flag with no logic here; it starts false and other code sets and reads it.
        /// </summary>
        public static bool ForceExit = false;

        public static void PinPropertyWindow(bool close)
        {
            // Pinning (close == false) leaves a maximized panel alone. Closing (close == true)
            // auto-hides it whatever its state.
            if ((PanelProperties).DockState == DockState.MaximizedToEnvelope && close == false)
                return;

            if (close)
                (PanelProperties).AutoHide();
            else
                (PanelProperties).Redock();
        }

        public static void PinToolBoxWindow(bool close)
        {
            // Same rule as PinPropertyWindow, applied to the toolbox panel.
            if ((PanelToolBox).DockState == DockState.MaximizedToEnvelope && close == false)
                return;

            if (close)
                (PanelToolBox).AutoHide();
            else
                (PanelToolBox).Redock();
        }

        public static void PinOutputWindow(bool close)
        {
            // Both output panels are handled together; on redock each is checked for the maximized
            // state on its own, so one may stay maximized while the other is redocked.
            if (close)
            {
                (PanelOutputOutput).AutoHide();
                (PanelOutputTaskList).AutoHide();
            }
            else
            {
                if ((PanelOutputOutput).DockState != DockState.MaximizedToEnvelope)
                    (PanelOutputOutput).Redock();
                if ((PanelOutputTaskList).DockState != DockState.MaximizedToEnvelope)
                    (PanelOutputTaskList).Redock();
            }
        }

        /// <summary>
        /// Applies the same close flag to the property, toolbox and output panels in that order.
        /// </summary>
        public static void PinWindows(bool close)
        {
            PinPropertyWindow(close);
            PinToolBoxWindow(close);
            PinOutputWindow(close);
        }

        /// <summary>
        /// Null until a welcome screen is assigned.
        /// </summary>
        public static cWelcome Welcome = null;
    }
}
