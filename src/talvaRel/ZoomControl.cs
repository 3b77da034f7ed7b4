/*
 * Pressing plus or minus moves the track bar up or down by its tick Frequency. Each track bar
 * change, from these buttons or by dragging, sets the zoom of the active diagram view.
 */
using System;

namespace talvaRel
{
    public partial class ZoomControl : System.Windows.Forms.UserControl
    {
        private void m_btnPlus_Click(object sender, EventArgs e)
        {
            Nevron.UI.NTrackBarElement element = this.m_TrackBar.TrackBarElement;

            // With Frequency 5, a value of 100 becomes 105.
            element.Value = element.Value + info.Frequency;
        }

        private void m_btnMinus_Click(object sender, EventArgs e)
        {
            Nevron.UI.NTrackBarElement element = this.m_TrackBar.TrackBarElement;

            element.Value = element.Value - info.Frequency;
        }

        private void TrackBarElement_ValueChanged(object sender, EventArgs e)
        {
            this.ZoomValue = this.m_TrackBar.TrackBarElement.Value;
        }
    }
}
