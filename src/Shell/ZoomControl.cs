/*
 * Status-bar zoom slider that drives the active diagram view's zoom factor. The trackbar spans 40
 * to 120, and the minus and plus labels step it by the tick frequency of 5. Each trackbar value
 * change goes through ZoomValue, which sets the zoom and the percent text. The constructor places
 * the control in Globals.Forms.StatusBarPanelRight.
 */
using System;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;

namespace Shell
{
    public partial class ZoomControl : UserControl
    {
        /// <summary>
        /// Held so the button handlers can read Frequency as their step size.
        /// </summary>
        Nevron.UI.NTickInfo info;
        private int ZoomValue
        {
            set
            {
                // With no active diagram view, neither the zoom nor the percent text changes.
                if (Globals.Active.ActiveDiagramView != null)
                {
                    Globals.Active.ActiveDiagramView.ZoomFactor = value;
                    m_tbPercent.Text = value.ToString() + "%";
                }
            }
        }
        public void SetValue(int value)
        {
            m_TrackBar.TrackBarElement.Value = value;
        }
        public ZoomControl(int value)
        {
            InitializeComponent();
            this.Font = Globals.Forms.StatusBarFont;
            this.m_tbPercent.BackColor = this.BackColor;

            info = m_TrackBar.TrackBarElement.TickInfo;
            info.Frequency = 5;
            info.Style = TickStyle.None;
            // The modified tick info is assigned back to the trackbar element.
            m_TrackBar.TrackBarElement.TickInfo = info;
            Globals.Forms.StatusBarPanelRight.Control = this;


            this.m_TrackBar.TrackBarElement.Maximum = 120;
            this.m_TrackBar.TrackBarElement.Minimum = 40;

            this.m_TrackBar.TrackBarElement.ValueChanged += TrackBarElement_ValueChanged;
            this.m_rtlMinus.Click += m_btnMinus_Click;
            this.m_rtlPlus.Click += m_btnPlus_Click;
            // The handlers are attached before the initial value is set, so that assignment goes
            // through ValueChanged. The text is then set directly, because ZoomValue skips it when
            // no diagram view is active.
            this.m_TrackBar.TrackBarElement.Value = value;
            this.m_tbPercent.Text = value.ToString() + "%";
        }
        void m_btnPlus_Click(object sender, EventArgs e)
        {
            Nevron.UI.NTrackBarElement te = this.m_TrackBar.TrackBarElement;
            // For example, a value of 100 becomes 105.
            te.Value = te.Value + info.Frequency;
        }
        void m_btnMinus_Click(object sender, EventArgs e)
        {
            Nevron.UI.NTrackBarElement te = this.m_TrackBar.TrackBarElement;
            te.Value = te.Value - info.Frequency;
        }
        void TrackBarElement_ValueChanged(object sender, EventArgs e)
        {
            ZoomValue = m_TrackBar.TrackBarElement.Value;
        }
    }
}
