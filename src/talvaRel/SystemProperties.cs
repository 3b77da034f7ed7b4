/*
 * A side panel lists the system managers as image items and holds a property grid for the selected
 * element. On construction it reads panel rows from the configuration store and turns each manager
 * row into a gallery item, so item order follows the row data. Clicks on an item go to a handler
 * outside this class. When the grid's selection changes, the property group's header is set again,
 * so the header follows whatever the grid shows.
 */
using System;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Nevron.GraphicsCore;
using talvaRel.BLL;

namespace talvaRel
{
	#region Partial Class SystemProperties

	public partial class SystemProperties : UserControl
	{
		#region Constructors (1) 

		public SystemProperties()
		{
			this.InitializeComponent();

			this.m_grpManagers.HeaderItem.Text = this._T("System Managers");
			this.m_grpProperties.HeaderItem.Text = this._T("Element Properties");

			using (Model.ConfigDAL<Model.Panel> dal = new Model.ConfigDAL<Model.Panel>())
			{
				// The whole table is loaded with ToList, then filtered in memory. Only rows whose
				// PanelType is exactly "manager" and whose Lang equals the active culture are
				// kept, sorted by ascending DisplayOrder.
				foreach (Model.Panel mgr in dal.Table.ToList().Where(p => p.PanelType.Equals("manager") && p.Lang == Globals.Active.Culture).OrderBy(p => p.DisplayOrder))
				{
					this.AddManager(mgr);
				}
			}

			m_panel.ItemClick += talvaRel.Events.EventsTree.SystemManagerClick;
            this.m_Grid.SelectedObjectsChanged += new System.EventHandler(this.m_Grid_SelectedObjectsChanged);
        }

		#endregion Constructors 

		#region Properties (4) 

		// Public Properties (4) 

		public string Title
		{
			// This header is replaced by the next dtoElement selection in the grid.
			set { this.m_grpProperties.HeaderItem.Text = value; }
		}

		#endregion Properties 

		#region Methods (9) 

		// Private Methods (9) 

		private void m_Grid_SelectedObjectsChanged(object sender, System.EventArgs e)
		{
			if (sender is PropertyGrid)
			{
				PropertyGrid grid = sender as PropertyGrid;
				// Only dtoElement selections change the header. A selection of another type, or
				// none, leaves the previous title in place.
				if (grid.SelectedObject != null && grid.SelectedObject is talvaRel.BLL.dtoElement)
				{
					talvaRel.BLL.dtoElement R = grid.SelectedObject as talvaRel.BLL.dtoElement;
                    // A dtoElement with Type "X" and Name "Y" gives "X Properties: Y", with the
                    // middle word passed through _T.
                    this.m_grpProperties.HeaderItem.Text = R.Type + " " + this._T("Properties") + ": " + R.Name;
				}
			}
		}

		private void AddManager(Model.Panel ptype)
		{
			NGalleryItem item = new NGalleryItem();

			NLabelElement label = item.Label;

			// Label changes are grouped between Suspend here and Resume(false) below.
			label.Suspend();

			label.ImageSize = new NSize(24, 24);

			try
			{
				// Names ending in ".jpg" are read as Image resources; any other name is read as an
				// Icon and converted to a bitmap. Either way the resource key is the file name
				// without its extension, so "tool.ico" looks up "tool".
				if (ptype.Image.EndsWith(".jpg"))
				{
					label.Image = (System.Drawing.Image)talvaRel.Resources.Images.ResourceManager.GetObject(Path.GetFileNameWithoutExtension(ptype.Image));
				}
				else
				{
                    label.Image = ((System.Drawing.Icon)talvaRel.Resources.Images.ResourceManager.GetObject(Path.GetFileNameWithoutExtension(ptype.Image))).ToBitmap();
				}
			}
			catch (Exception ex)
			{
				// When a resource is missing or has another type, the failure is logged and the
				// item is still added, with no image.
				Globals.Message.Log(ex);
			}

			label.ContentAlign = System.Drawing.ContentAlignment.MiddleCenter;
			label.TreatAsOneEntity = false;
			label.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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

		#endregion Public Methods 

		#region Properties (1) 

		// Public Properties (1) 

		public PropertyGrid Grid
		{
			get
			{
				return this.m_Grid;
			}
		}

		#endregion Properties
	}

	#endregion Partial Class SystemProperties
}
