// Stand-in for the Nevron .NET UI library: licence holder, graphics-core values, shared UI types and imported namespaces.
using System;
using System.Windows.Forms;

namespace Nevron
{
    public class NLicense
    {
        private readonly string m_key;

        public NLicense(string key)
        {
            m_key = key;
        }
    }

    public class NLicenseManager
    {
        private static readonly NLicenseManager s_instance = new NLicenseManager();
        private NLicense m_license;

        public static NLicenseManager Instance
        {
            get { return s_instance; }
        }

        public bool LockLicense { get; set; }

        /// <summary>
        /// This stub only keeps the key while LockLicense is false and never checks it, so no
        /// licensing state follows from it, while Nevron's licence manager checks the key to unlock
        /// the library.
        /// </summary>
        public void SetLicense(NLicense license)
        {
            if (!LockLicense)
                m_license = license;
        }
    }
}

namespace Nevron.GraphicsCore
{
    public enum FontStyleEx { Regular = 0, Bold = 1, Italic = 2 }

    public class NArgbColor
    {
        internal readonly System.Drawing.Color Color;

        public NArgbColor(byte a, byte r, byte g, byte b)
        {
            Color = System.Drawing.Color.FromArgb(a, r, g, b);
        }
    }

    public class NColorFillStyle
    {
        internal readonly System.Drawing.Color Color;

        public NColorFillStyle(NArgbColor color)
        {
            Color = color.Color;
        }
    }

    public struct NPoint
    {
        public int X;
        public int Y;

        public NPoint(System.Drawing.Point p)
        {
            X = p.X;
            Y = p.Y;
        }
    }

    public struct NRectangle
    {
        public int X;
        public int Y;
        public int Width;
        public int Height;

        public NRectangle(System.Drawing.Rectangle r)
        {
            X = r.X;
            Y = r.Y;
            Width = r.Width;
            Height = r.Height;
        }
    }

    public struct NSize
    {
        public int Width;
        public int Height;

        public NSize(int width, int height)
        {
            Width = width;
            Height = height;
        }
    }
}

namespace Nevron.UI
{
    using Nevron.GraphicsCore;

    public enum BlendStyle { ExtraQuick }

    public enum BorderStyle3D { Raised }

    public enum ImageTextRelation { ImageBeforeText, ImageAboveText }

    public enum TextOrientation { Horizontal, VerticalLeft }

    public class NThemeFontInfo
    {
        private readonly string m_name;
        private readonly float m_size;
        private readonly FontStyleEx m_style;

        public NThemeFontInfo(string name, float size) : this(name, size, FontStyleEx.Regular)
        {
        }

        public NThemeFontInfo(string name, float size, FontStyleEx style)
        {
            m_name = name;
            m_size = size;
            m_style = style;
        }

        internal System.Drawing.Font ToFont()
        {
            return Nevron.UI.WinForm.Controls.NMarkup.GetFont(m_name, m_size, (System.Drawing.FontStyle)m_style);
        }
    }

    public class NTickInfo
    {
        private TickStyle m_style = TickStyle.BottomRight;
        private int m_frequency = 1;
        internal Action Changed;

        public TickStyle Style
        {
            get { return m_style; }
            set { m_style = value; if (Changed != null) Changed(); }
        }

        public int Frequency
        {
            get { return m_frequency; }
            set { m_frequency = value; if (Changed != null) Changed(); }
        }
    }

    /// <summary>The value part of an NTrackBar, backed by the hosted WinForms TrackBar.</summary>
    public class NTrackBarElement
    {
        private readonly TrackBar m_bar;
        private NTickInfo m_tickInfo;

        public event EventHandler ValueChanged;

        internal NTrackBarElement(TrackBar bar)
        {
            m_bar = bar;
            m_bar.ValueChanged += (s, e) => { if (ValueChanged != null) ValueChanged(this, EventArgs.Empty); };
            TickInfo = new NTickInfo();
        }

        public NTickInfo TickInfo
        {
            get { return m_tickInfo; }
            set
            {
                m_tickInfo = value;
                value.Changed = () => { m_bar.TickStyle = value.Style; m_bar.TickFrequency = Math.Max(1, value.Frequency); };
                value.Changed();
            }
        }

        public int Maximum
        {
            get { return m_bar.Maximum; }
            set { m_bar.Maximum = value; }
        }

        public int Minimum
        {
            get { return m_bar.Minimum; }
            set { m_bar.Minimum = value; }
        }

        public int Value
        {
            get { return m_bar.Value; }
            set { m_bar.Value = Math.Max(m_bar.Minimum, Math.Min(m_bar.Maximum, value)); }
        }
    }
}

// Namespaces the program imports without using a type from them.
namespace Nevron.Collections { public static class NNamespace { } }
namespace Nevron.Drawing { public static class NNamespace { } }
namespace Nevron.Diagnostics.Win { public static class NNamespace { } }
namespace Nevron.Pdf { public static class NNamespace { } }
namespace Nevron.Pdf.DocumentModel { public static class NNamespace { } }
namespace Nevron.Pdf.Graphics { public static class NNamespace { } }
namespace Nevron.Scripting { public static class NNamespace { } }
namespace Nevron.Scripting.Win { public static class NNamespace { } }
namespace Nevron.Scripting.Win.StandardAssemblies { public static class NNamespace { } }
namespace Nevron.Shared { public static class NNamespace { } }
namespace Nevron.UI.Controls { public static class NNamespace { } }
namespace Nevron.UI.Dialogs.Win { public static class NNamespace { } }
namespace Nevron.UI.Win { public static class NNamespace { } }
namespace Nevron.UI.WinForm.Gauge { public static class NNamespace { } }
namespace Nevron.UI.WinForm.Layout { public static class NNamespace { } }
namespace Nevron.UI.WinForm.Shapes { public static class NNamespace { } }
