// Stand-in for the MindFusion.Diagramming WinForms library: brushes and image alignment.
using System.Drawing;
using System.Drawing.Drawing2D;

namespace MindFusion.Drawing
{
    /// <summary>
    /// The library's ImageAlign has many more placements; only Center exists here.
    /// </summary>
    public enum ImageAlign { Center }

    public abstract class Brush
    {
        internal abstract System.Drawing.Brush Create( RectangleF rect );
    }

    public class LinearGradientBrush : Brush
    {
        internal Color m_color1, m_color2;
        internal float m_angle;

        public LinearGradientBrush( Color color1, Color color2, float angle )
        {
            m_color1 = color1;
            m_color2 = color2;
            m_angle = angle;
        }

        public ColorBlend InterpolationColors { get; set; }

        internal override System.Drawing.Brush Create( RectangleF rect )
        {
            if (rect.Width <= 0 || rect.Height <= 0)
                return new SolidBrush( m_color1 );
            var brush = new System.Drawing.Drawing2D.LinearGradientBrush( rect, m_color1, m_color2, m_angle );
            if (InterpolationColors != null)
                brush.InterpolationColors = InterpolationColors;
            return brush;
        }
    }
}
