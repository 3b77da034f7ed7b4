using System.Windows.Forms;

namespace talvaRel.UX.Controls
{
    /// <summary>
    /// Stacks option editors from top to bottom, scrolling when they don't fit.
    /// </summary>
    public class cOptionControl : FlowLayoutPanel
    {
        public cOptionControl()
        {
            FlowDirection = FlowDirection.TopDown;
            WrapContents = false;
            AutoScroll = true;
            Resize += (s, e) => { foreach (Control c in Controls) c.Width = RowWidth(c); };
        }

        public void AddControl(cOptionBase control)
        {
            control.Width = RowWidth(control);
            Controls.Add(control);
        }

        /// <summary>
        /// Leaves room for the vertical scroll bar, so the rows never need a horizontal one.
        /// </summary>
        private int RowWidth(Control c)
        {
            return ClientSize.Width - c.Margin.Horizontal - SystemInformation.VerticalScrollBarWidth;
        }
    }
}
