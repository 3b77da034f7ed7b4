/*
 * Builds the side panel that lists system managers above a property grid, plus a gallery panel
 * subclass that starts drag-and-drop. On mouse down, GalleryPanel hit-tests
 * Globals.Forms.NewGalleryPanel and stores the item it finds in Globals.Forms.SelectedNewItem for
 * the drop target to read. SystemProperties loads "manager" panels for the current culture from
 * the platform service, sorted by DisplayOrder, and adds one gallery item per panel. Item clicks
 * go to EventsTree.SystemManagerClick. When the grid selects an element, the properties header is
 * retitled.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Nevron.GraphicsCore;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using UxDto;
using Shell.Resources;

namespace Shell
{
    /// <summary>
    /// GalleryPanel that supports drag and drop events.
    /// </summary>
    public class GalleryPanel : NGalleryPanel
    {
        /// <summary>
        /// The hit test and the drag source are both Globals.Forms.NewGalleryPanel, not this
        /// instance. When an item is hit, the base mouse-down handling is skipped and OnMouseUp
        /// runs once DoDragDrop returns.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            try
            {
                NPoint hoverPoint = new NPoint(e.Location);
                Globals.Forms.SelectedNewItem = Globals.Forms.NewGalleryPanel.ItemFromPoint(hoverPoint);
                if (Globals.Forms.SelectedNewItem != null)
                {
                    Globals.Forms.NewGalleryPanel.DoDragDrop(
                        Globals.Forms.SelectedNewItem,
                        DragDropEffects.Move);
                    base.OnMouseUp(e);
                }
                else
                    base.OnMouseDown(e);
            }
            catch (Exception ex)
            {
                // Exceptions are caught and not rethrown, so a failed hit test or drag does not
                // reach the caller.
                string sCrash = ex.Message;
            }
        }

    }
    public partial class SystemProperties : UserControl
    {
        public SystemProperties()
        {
            InitializeComponent();
            m_grpManagers.HeaderItem.Text = _T("System Managers");
            m_grpProperties.HeaderItem.Text = _T("Element Properties");
            // Only panels whose PanelType is exactly "manager" and whose Lang equals the active
            // culture are kept. The item order follows ascending DisplayOrder.
            var panels = Globals.Active.PlatformService.GetPanels()
                .Where(p => p.PanelType.Equals("manager") 
                      && p.Lang == Globals.Active.Culture)
                .OrderBy(p => p.DisplayOrder).ToList();
            foreach (uxDtoPanel ptype in panels)
                AddManager(ptype);
            m_panel.ItemClick += new NGalleryItemEventHandler(Shell.Events.EventsTree.SystemManagerClick);
            m_Grid.SelectedObjectsChanged += new EventHandler(m_Grid_SelectedObjectsChanged);
        }
        public string Title { set { m_grpProperties.HeaderItem.Text = value; } }

        /// <summary>
        /// The header becomes "&lt;Type&gt; Properties: &lt;Name&gt;" only when the selected object
        /// is a uxDtoElement. For any other selection the previous header text stays, including a
        /// title set through Title.
        /// </summary>
        private void m_Grid_SelectedObjectsChanged(object sender, EventArgs e)
        {
            if (sender is PropertyGrid)
            {
                PropertyGrid grid = sender as PropertyGrid;
                if (grid.SelectedObject != null && grid.SelectedObject is uxDtoElement)
                {
                    uxDtoElement element = grid.SelectedObject as uxDtoElement;
                    m_grpProperties.HeaderItem.Text = element.Type + " " + _T("Properties") + ": " + element.Name;
                }
            }

        }

        /// <summary>
        /// Builds one gallery item for a panel. Label changes are batched between Suspend and
        /// Resume. If the image lookup or cast throws, the error is logged and the item is still
        /// added, without an image.
        /// </summary>
        private void AddManager(uxDtoPanel ptype) 
        {
            NGalleryItem item = new NGalleryItem();
            NLabelElement label = item.Label;
            label.Suspend();
            label.ImageSize = new NSize(24, 24);
            try
            {
                // The resource key is the file name without its extension. For example,
                // "tools.ico" is looked up as "tools" and treated as an Icon converted to a
                // bitmap, while "tools.jpg" is cast directly to an Image.
                if (ptype.Image.EndsWith(".jpg"))
                {
                    label.Image = (System.Drawing.Image)Shell.Resources.Images.ResourceManager.GetObject(Path.GetFileNameWithoutExtension(ptype.Image));
                }
                else
                {
                    label.Image = (System.Drawing.Image)((System.Drawing.Icon)Shell.Resources.Images.ResourceManager.GetObject(Path.GetFileNameWithoutExtension(ptype.Image))).ToBitmap();
                }
            }
            catch (Exception ex)
            {
                Globals.Message.Log(ex);
            }
            label.ContentAlign = System.Drawing.ContentAlignment.MiddleCenter;
            label.TreatAsOneEntity = false;
            label.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // The panel's Tag travels on the label, so click handling can tell which manager was
            // chosen.
            item.Label.Tag = ptype.Tag;
            label.Text = ptype.RichText;
            label.TooltipText = ptype.ToolTip;
            label.Resume(false);
            this.m_panel.Items.Add(item);
        }
        private string _T(string text)
        {
            return Globals.Text._T(text);
        }
        public PropertyGrid Grid { get { return m_Grid; } }
    }
}
