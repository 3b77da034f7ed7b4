using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Nevron.GraphicsCore;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;

using talvaRel.UX.Forms;
using talvaRel.BLL;

namespace talvaRel.UX.Controls
{
	/// <summary>
	/// Gallery of candle shifts from the highest down to 0; clicking one sends its shift to the
	/// parent form.
	/// </summary>
	public class cShiftSelect : UserControl
	{

		form_ShiftSelect m_parent;
		NGalleryItem m_selectedItem;
		ImageList m_imageList;
		int m_index;        // index of the current shift

		private IContainer components;
		private NGalleryPanel m_gallery;

		/// <summary>
		/// Allows the user to select a valid shift for the shift indicator
		/// </summary>
		/// <param name="parent">the parent form - needed to get shift value</param>
		/// <param name="num">number of the things</param>
		/// <param name="index">index of the true shift - for dynamic coloring</param>
		public cShiftSelect(form_ShiftSelect parent, int num, int index)
		{
			InitializeComponent();

			m_parent = parent;
			m_index = index;

			// Setup gallery to house shifts
			m_gallery.SelectionMode = GalleryPanelSelectionMode.One;
			m_gallery.ItemLayout = GalleryPanelLayout.Horizontal;
			
			m_gallery.ItemSize = new NSize(64, 64);

			// Get each image
			try
			{
				// A load failure is only logged; m_imageList then stays null, and Add logs once
				// more per item.
				m_imageList = Globals.Images.Get(new string[]{"c1", "c2", "c3", "c4", "c5"});
			} catch (Exception ex)
			{
				Globals.Message.Log(ex);
			}

			// Shifts 25 down to 0 are always shown; a larger index raises the top, e.g. index 40
			// gives shifts 41 down to 0.
			if (num < 25)
				num = 25;

			// Make room for the current shift
			if (num < index)
				num = index+1;

			// Add as many shifts as needed
			for(int i = num; i >=0; --i)
				Add(i);

			m_gallery.ScrollAmount = new NSize(m_gallery.ScrollAmount.Width+500, 0);

			// Get the shift value when the user clicks one
			m_gallery.ItemClick += new NGalleryItemEventHandler(m_gallery_ItemClick);
		}

		/// <summary>
		/// Captures the user's mouse event, then updates the shift value.
		/// </summary>
		void m_gallery_ItemClick(object sender, NGalleryItemEventArgs e)
		{
			// Without a parent form, clicks do nothing.
			if (m_parent != null)
			{
				// Items were added in descending order, so index 0 holds the highest shift, e.g.
				// with 26 items index 0 is shift 25 and index 25 is shift 0.
				var shift = m_gallery.Items.Count - e.Item.Index - 1;
				m_parent.ShiftValue = shift.ToString();
			}
		} // m_gallery_ItemClick

		/// <summary>
		/// Builds a shift "button", which if clicked, will save the shift value.
		/// </summary>
		/// <param name="n">shift value</param>
		private void Add(int n)
		{
			NGalleryItem item = new NGalleryItem();
			NLabelElement label = new NLabelElement();

			label = item.Label;
			label.Suspend();
			try {
				// The five images repeat in turn, chosen by n modulo 5.
				label.Image = m_imageList.Images[n%5];
			} catch( Exception ex)
			{
				Globals.Message.Log(ex);
			}
			
			label.ImageSize = new NSize(32,32);
			label.ContentAlign = ContentAlignment.MiddleCenter;
			label.TreatAsOneEntity =false;
			label.ImageAlign = ContentAlignment.MiddleCenter;
			label.TextAlign = ContentAlignment.BottomLeft;
			label.Text = n.ToString();
			label.TooltipText ="<font size='12' face='Tahoma' color='Red'><b>" 
				+ _T("shift") + " = " + n.ToString() + "</b></font>";
			// Only shift 0 gets the warning that its candle is still forming.
			if (n == 0) {
			  label.TooltipText += "<br>"
				+ _T("The candle at shift=0 is the candle that is ") + "<b>" + _T("still forming") + "</b></br>";

			label.TooltipText += "<br><b>" + "NOTE:" + "</b>" 
				+ _T(" The High, Low and Close values of this candle may change value on every tick") + ".</br>";

			} else if (n == 1) {
				label.TooltipText += "<br>"
				+ _T("The candle at shift=1 is the last fully formed candle - to the left of the candle at shift=0") + "</br>";
			} else if (n == 2) {
				label.TooltipText += "<br>"
				+ _T("The candle at shift=2 is the candle to the left of the candle at shift=1") + "</br>";
			} else
				label.TooltipText += "<br>"
				+ _T("and so on and so on ... you get it" )+ "</br>";

			label.Resume(false);

			m_gallery.Items.Add(item);
			m_gallery.SelectNext(false, true);

			// Remembers the item whose shift equals the index passed to the constructor.
			if (n == m_index)
				m_selectedItem = item;
		} // Add

    private string _T(string text)
    {
        return Globals.Text._T(text);
    }

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			m_gallery = new NGalleryPanel();
			((ISupportInitialize)m_gallery).BeginInit();
			this.SuspendLayout();
			// m_gallery
			m_gallery.Dock = DockStyle.Fill;
			m_gallery.Location = new Point(0, 0);
			m_gallery.Name = "m_gallery";
			m_gallery.Size = new Size(286, 203);
			m_gallery.TabIndex = 0;
			m_gallery.Text = "nGalleryPanel1";
			// cShiftSelect
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(m_gallery);
			this.Name = "cShiftSelect";
			this.Size = new Size(286, 203);
			((ISupportInitialize)m_gallery).EndInit();
			this.ResumeLayout(false);
		}
	}
}
