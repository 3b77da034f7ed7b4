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
            Resize += (s, e) => { foreach (Control c in Controls) c.Width = ClientSize.Width - c.Margin.Horizontal; };
        }

        public void AddControl(cOptionBase control)
        {
            control.Width = ClientSize.Width - control.Margin.Horizontal;
            Controls.Add(control);
        }
    }
}
