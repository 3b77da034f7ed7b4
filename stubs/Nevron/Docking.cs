// Stand-in for the Nevron .NET UI library: tabbed documents and docking panels built from WinForms docking and splitters.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI.WinForm.Docking;

namespace Nevron.UI.WinForm.Controls
{
    public class DocumentEventArgs : EventArgs
    {
        public DocumentEventArgs(NUIDocument document)
        {
            Document = document;
        }

        public NUIDocument Document { get; private set; }
    }

    public delegate void DocumentEventHandler(object sender, DocumentEventArgs e);

    public class DocumentCancelEventArgs : CancelEventArgs
    {
        public DocumentCancelEventArgs(NUIDocument document)
        {
            Document = document;
        }

        public NUIDocument Document { get; private set; }
    }

    public delegate void DocumentCancelEventHandler(object sender, DocumentCancelEventArgs e);

    /// <summary>A document tab: Text is the caption, Client the hosted control.</summary>
    public class NUIDocument
    {
        private string m_text = "";
        private int m_imageIndex = -1;
        private Control m_client;
        internal TabPage Page;
        internal NDocumentManager Manager;

        public NUIDocument()
        {
        }

        public NUIDocument(string text, int imageIndex)
        {
            m_text = text;
            m_imageIndex = imageIndex;
        }

        public object Tag { get; set; }
        public string Key { get; set; }

        public string Text
        {
            get { return m_text; }
            set
            {
                m_text = value;
                if (Page != null)
                    Page.Text = value;
            }
        }

        public int ImageIndex
        {
            get { return m_imageIndex; }
            set
            {
                m_imageIndex = value;
                if (Manager != null)
                    Manager.SetImage(this);
            }
        }

        public Control Client
        {
            get { return m_client; }
            set
            {
                m_client = value;
                if (Manager != null)
                    Manager.Host(this);
            }
        }

        /// <summary>Called when the document's tab becomes the active one.</summary>
        public virtual void OnActivated()
        {
        }
    }
}

namespace Nevron.UI.WinForm.Docking
{
    using Nevron.UI.WinForm.Controls;

    public enum DockState { Docked, AutoHidden, Hidden, MaximizedToEnvelope }

    public enum CaptionVisibility { Visible, Hidden, None }

    public enum SizeLogic { FillAvailableSize, PrefferedSize, UsePreferredSize }

    public class PanelEventArgs : EventArgs
    {
        public PanelEventArgs(NDockingPanel panel)
        {
            Panel = panel;
        }

        public NDockingPanel Panel { get; private set; }
    }

    public delegate void PanelEventHandler(object sender, PanelEventArgs e);

    public interface INDockZone
    {
        NSizeInfo SizeInfo { get; }
    }

    public interface INDocumentManager
    {
        void AddDocument(NUIDocument document);
    }

    public class NSizeInfo
    {
        private Size m_size = new Size(200, 200);
        internal Action Changed;

        public SizeLogic SizeLogic { get; set; }

        public Size PrefferedSize
        {
            get { return m_size; }
            set
            {
                m_size = value;
                if (Changed != null)
                    Changed();
            }
        }
    }

    public class NTabInfo
    {
        private int m_imageIndex = -1;
        internal Action Changed;

        public int ImageIndex
        {
            get { return m_imageIndex; }
            set
            {
                m_imageIndex = value;
                if (Changed != null)
                    Changed();
            }
        }
    }

    public class NDocumentStyle
    {
        private ImageList m_imageList;
        internal Action Changed;

        public ImageList ImageList
        {
            get { return m_imageList; }
            set
            {
                m_imageList = value;
                if (Changed != null)
                    Changed();
            }
        }
    }

    public class NRootContainer
    {
        internal NRootContainer(NDockingPanelHost rootZone)
        {
            RootZone = rootZone;
        }

        public NDockingPanelHost RootZone { get; private set; }
    }

    /// <summary>The document area: a tab control with a close button; closing can be cancelled.</summary>
    public class NDocumentManager : INDocumentManager
    {
        private readonly Panel m_view = new Panel();
        private readonly TabControl m_tabs = new TabControl();
        private readonly NDockingPanelHost m_host;
        private readonly List<NUIDocument> m_documents = new List<NUIDocument>();
        private NUIDocument m_lastActive;

        public event DocumentCancelEventHandler DocumentClosing;
        public event DocumentEventHandler DocumentClosed;
        public event DocumentEventHandler ActiveDocumentChanged;

        internal NDocumentManager()
        {
            m_tabs.Dock = DockStyle.Fill;
            m_tabs.SelectedIndexChanged += (s, e) => Activated();
            m_tabs.MouseUp += Tabs_MouseUp;
            Control close = new Control { Size = new Size(16, 16), Anchor = AnchorStyles.Top | AnchorStyles.Right, Cursor = Cursors.Hand };
            close.Location = new Point(m_view.Width - close.Width - 3, 3);
            close.Paint += (s, e) =>
            {
                e.Graphics.DrawLine(SystemPens.ControlText, 4, 4, 11, 11);
                e.Graphics.DrawLine(SystemPens.ControlText, 11, 4, 4, 11);
            };
            close.Click += (s, e) => { if (ActiveDocument != null) Close(ActiveDocument); };
            m_view.Controls.Add(m_tabs);
            m_view.Controls.Add(close);
            close.BringToFront();
            m_host = new NDockingPanelHost(m_view);
        }

        public INDockZone DocumentViewHost
        {
            get { return m_host; }
        }

        internal NDockingPanelHost HostZone
        {
            get { return m_host; }
        }

        public object DocumentView
        {
            get { return m_view; }
        }

        public NUIDocument[] Documents
        {
            get { return m_documents.ToArray(); }
        }

        public NUIDocument ActiveDocument
        {
            get { return m_documents.Find(d => d.Page == m_tabs.SelectedTab && d.Page != null); }
            set
            {
                if (value != null && value.Manager == this)
                    m_tabs.SelectedTab = value.Page;
                Activated();
            }
        }

        internal ImageList ImageList
        {
            set
            {
                m_tabs.ImageList = value;
                foreach (NUIDocument document in m_documents)
                    SetImage(document);
            }
        }

        public void AddDocument(NUIDocument document)
        {
            if (document.Manager != this)
            {
                document.Manager = this;
                document.Page = new TabPage(document.Text);
                SetImage(document);
                Host(document);
                m_documents.Add(document);
                m_tabs.TabPages.Add(document.Page);
            }
            ActiveDocument = document;
        }

        public void RemoveDocument(NUIDocument document)
        {
            Close(document);
        }

        public void CloseAllDocuments()
        {
            foreach (NUIDocument document in Documents)
                Close(document);
        }

        private void Close(NUIDocument document)
        {
            if (document.Manager != this)
                return;
            DocumentCancelEventArgs args = new DocumentCancelEventArgs(document);
            if (DocumentClosing != null)
                DocumentClosing(this, args);
            if (args.Cancel || document.Manager != this)
                return;
            TabPage page = document.Page;
            m_documents.Remove(document);
            document.Page = null;
            document.Manager = null;
            page.Controls.Clear();
            m_tabs.TabPages.Remove(page);
            page.Dispose();
            if (DocumentClosed != null)
                DocumentClosed(this, new DocumentEventArgs(document));
            Activated();
        }

        private void Tabs_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Middle)
                return;
            for (int i = 0; i < m_tabs.TabCount; i++)
            {
                if (m_tabs.GetTabRect(i).Contains(e.Location))
                {
                    NUIDocument document = m_documents.Find(d => d.Page == m_tabs.TabPages[i]);
                    if (document != null)
                        Close(document);
                    return;
                }
            }
        }

        /// <summary>Puts the client into the tab; a form is turned into a borderless child first.</summary>
        internal void Host(NUIDocument document)
        {
            document.Page.Controls.Clear();
            Control client = document.Client;
            if (client == null)
                return;
            Form form = client as Form;
            if (form != null && form.TopLevel)
            {
                form.TopLevel = false;
                form.FormBorderStyle = FormBorderStyle.None;
                form.Dock = DockStyle.Fill;
            }
            document.Page.Controls.Add(client);
            if (form != null)
                form.Show();
        }

        internal void SetImage(NUIDocument document)
        {
            if (document.Page != null)
                document.Page.ImageIndex = m_tabs.ImageList != null && document.ImageIndex < m_tabs.ImageList.Images.Count ? document.ImageIndex : -1;
        }

        private void Activated()
        {
            NUIDocument document = ActiveDocument;
            if (document == m_lastActive)
                return;
            m_lastActive = document;
            if (document == null)
                return;
            document.OnActivated();
            if (ActiveDocumentChanged != null)
                ActiveDocumentChanged(this, new DocumentEventArgs(document));
        }
    }

    /// <summary>
    /// A dock zone. The root zone and the document host hold one filling control plus side zones;
    /// other zones hold docking panels as tabs, with a caption and an auto-hide strip.
    /// </summary>
    public class NDockingPanelHost : Panel, INDockZone
    {
        private const int StripSize = 24;
        private readonly NSizeInfo m_sizeInfo = new NSizeInfo();
        private readonly Control m_fill;
        private readonly List<NDockingPanel> m_panels = new List<NDockingPanel>();
        private readonly Panel m_body;
        private readonly ZoneBar m_caption, m_tabs, m_strip;
        private Orientation m_orientation;
        private int m_index;
        private Size m_preferred = new Size(200, 200);
        private NDockingPanel m_active;
        private bool m_collapsed;
        internal DockStyle Side = DockStyle.None;
        internal Splitter Splitter;
        internal NDockManager Manager;

        public NDockingPanelHost() : this(null)
        {
        }

        internal NDockingPanelHost(Control fill)
        {
            // The size given is the panels' own area; the caption and tab strip come on top of it.
            m_sizeInfo.Changed = () => SetPreferred(m_sizeInfo.PrefferedSize + new Size(0, m_caption == null ? 0 : m_caption.Height + m_tabs.Height));
            m_fill = fill;
            if (fill != null)
            {
                Dock = DockStyle.Fill;
                fill.Dock = DockStyle.Fill;
                Controls.Add(fill);
                return;
            }
            m_body = new Panel { Dock = DockStyle.Fill };
            m_caption = new ZoneBar(this, 0) { Dock = DockStyle.Top, Height = 20 };
            m_tabs = new ZoneBar(this, 1) { Dock = DockStyle.Bottom, Height = 22 };
            m_strip = new ZoneBar(this, 2) { Dock = DockStyle.Fill, Visible = false };
            Controls.AddRange(new Control[] { m_body, m_caption, m_tabs, m_strip });
        }

        public NSizeInfo SizeInfo
        {
            get { return m_sizeInfo; }
        }

        public Orientation Orientation
        {
            get { return m_orientation; }
            set
            {
                m_orientation = value;
                foreach (Control c in Controls)
                    if (c is NDockingPanelHost)
                        ((NDockingPanelHost)c).UpdateSide();
            }
        }

        public int Index
        {
            get { return m_index; }
            set { m_index = value; UpdateSide(); }
        }

        /// <summary>Adds a docking panel (as a tab) or a child zone (along this zone's orientation).</summary>
        public void AddChild(object child)
        {
            NDockingPanel panel = child as NDockingPanel;
            if (panel != null)
            {
                panel.Detach();
                AddPanel(panel);
            }
            else if (child is NDockingPanelHost)
                AddZone((NDockingPanelHost)child, DockStyle.None);
        }

        internal bool IsContainer
        {
            get { return m_fill != null; }
        }

        internal bool Collapsed
        {
            get { return m_collapsed; }
        }

        internal ImageList Images
        {
            get
            {
                for (Control c = this; c != null; c = c.Parent)
                    if (c is NDockingPanelHost && ((NDockingPanelHost)c).Manager != null)
                        return ((NDockingPanelHost)c).Manager.ImageList;
                return null;
            }
        }

        internal void AddZone(NDockingPanelHost zone, DockStyle side)
        {
            zone.Side = side;
            zone.Splitter = new Splitter();
            Controls.Add(zone.Splitter);
            Controls.Add(zone);
            if (m_fill != null)
                m_fill.BringToFront();
            zone.UpdateSide();
        }

        private void UpdateSide()
        {
            NDockingPanelHost parent = Parent as NDockingPanelHost;
            if (parent == null || Splitter == null)
                return;
            DockStyle side = Side;
            if (side == DockStyle.None || side == DockStyle.Fill)
            {
                if (parent.m_orientation == Orientation.Vertical)
                    side = m_index > 0 ? DockStyle.Bottom : DockStyle.Top;
                else
                    side = m_index > 0 ? DockStyle.Right : DockStyle.Left;
            }
            Dock = side;
            Splitter.Dock = side;
            ApplySize();
        }

        internal void SetPreferred(Size size)
        {
            m_preferred = size;
            ApplySize();
        }

        private void ApplySize()
        {
            bool vertical = Dock == DockStyle.Top || Dock == DockStyle.Bottom;
            if (Dock == DockStyle.Left || Dock == DockStyle.Right)
                Width = m_collapsed ? StripSize : m_preferred.Width;
            else if (vertical)
                Height = m_collapsed ? StripSize : m_preferred.Height;
        }

        internal void AddPanel(NDockingPanel panel)
        {
            m_panels.Add(panel);
            panel.Zone = this;
            panel.Dock = DockStyle.Fill;
            m_body.Controls.Add(panel);
            if (m_active == null)
                m_active = panel;
            UpdateState();
        }

        internal void RemovePanel(NDockingPanel panel)
        {
            m_panels.Remove(panel);
            m_body.Controls.Remove(panel);
            if (m_active == panel)
                m_active = null;
            if (m_panels.Count > 0)
            {
                UpdateState();
                return;
            }
            if (Parent != null)
            {
                Parent.Controls.Remove(Splitter);
                Parent.Controls.Remove(this);
            }
        }

        internal List<NDockingPanel> OpenPanels
        {
            get { return m_panels.FindAll(p => !p.IsClosed); }
        }

        internal NDockingPanel ActivePanel
        {
            get { return m_active; }
            set { m_active = value; UpdateState(); }
        }

        /// <summary>Shows or hides the parts of the zone after a panel opened, closed, collapsed or expanded.</summary>
        internal void UpdateState()
        {
            List<NDockingPanel> open = OpenPanels;
            Visible = open.Count > 0;
            if (Splitter != null)
                Splitter.Visible = open.Count > 0 && !m_collapsed;
            if (open.Count == 0)
                return;
            if (m_active == null || m_active.IsClosed)
                m_active = open[0];
            foreach (NDockingPanel panel in m_panels)
                panel.Visible = !panel.IsClosed;
            m_active.BringToFront();
            m_caption.Visible = !m_collapsed && m_active.CaptionVisibility == CaptionVisibility.Visible;
            m_tabs.Visible = !m_collapsed && open.Count > 1;
            m_body.Visible = !m_collapsed;
            m_strip.Visible = m_collapsed;
            ApplySize();
            m_caption.Invalidate();
            m_tabs.Invalidate();
            m_strip.Invalidate();
        }

        internal void Collapse()
        {
            if (m_collapsed || m_fill != null)
                return;
            m_preferred = Size;
            m_collapsed = true;
            UpdateState();
        }

        internal void Expand()
        {
            if (!m_collapsed)
                return;
            m_collapsed = false;
            UpdateState();
        }

        /// <summary>Caption (0), tab strip (1) or collapsed auto-hide strip (2) of a zone.</summary>
        private class ZoneBar : Control
        {
            private readonly NDockingPanelHost m_zone;
            private readonly int m_kind;

            public ZoneBar(NDockingPanelHost zone, int kind)
            {
                m_zone = zone;
                m_kind = kind;
                SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            }

            private bool Vertical
            {
                get { return m_zone.Dock == DockStyle.Left || m_zone.Dock == DockStyle.Right; }
            }

            private List<Rectangle> TabRects(Graphics g)
            {
                List<Rectangle> rects = new List<Rectangle>();
                int pos = 2;
                foreach (NDockingPanel panel in m_zone.OpenPanels)
                {
                    int length = TextRenderer.MeasureText(g, panel.Text, Font).Width + (m_kind == 1 && TabImage(panel) != null ? 30 : 12);
                    rects.Add(m_kind == 2 && Vertical ? new Rectangle(2, pos, Width - 4, length) : new Rectangle(pos, 2, length, Height - 4));
                    pos += length + 2;
                }
                return rects;
            }

            private Image TabImage(NDockingPanel panel)
            {
                ImageList images = m_zone.Images;
                int index = panel.TabInfo.ImageIndex;
                return images != null && index >= 0 && index < images.Images.Count ? images.Images[index] : null;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                Graphics g = e.Graphics;
                NDockingPanel active = m_zone.m_active;
                if (m_kind == 0)
                {
                    g.Clear(SystemColors.InactiveCaption);
                    if (active != null)
                        TextRenderer.DrawText(g, active.Text, Font, new Rectangle(4, 0, Width - 48, Height), SystemColors.InactiveCaptionText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                    int x = Width - 36, y = Height / 2;
                    using (Pen pen = new Pen(SystemColors.InactiveCaptionText, 1.5f))
                    {
                        g.DrawRectangle(pen, x, y - 4, 10, 8);
                        g.DrawLine(pen, x + 20, y - 4, x + 28, y + 4);
                        g.DrawLine(pen, x + 28, y - 4, x + 20, y + 4);
                    }
                    return;
                }
                g.Clear(SystemColors.Control);
                List<NDockingPanel> open = m_zone.OpenPanels;
                List<Rectangle> rects = TabRects(g);
                for (int i = 0; i < open.Count; i++)
                {
                    Rectangle r = rects[i];
                    g.FillRectangle(m_kind == 1 && open[i] == active ? SystemBrushes.Window : SystemBrushes.ControlLight, r);
                    g.DrawRectangle(SystemPens.ControlDark, r);
                    if (m_kind == 2 && Vertical)
                    {
                        g.TranslateTransform(r.Right - 4, r.Y + 6);
                        g.RotateTransform(90);
                        g.DrawString(open[i].Text, Font, SystemBrushes.ControlText, 0, 0);
                        g.ResetTransform();
                        continue;
                    }
                    int x = r.X + 6;
                    Image image = m_kind == 1 ? TabImage(open[i]) : null;
                    if (image != null)
                    {
                        g.DrawImage(image, x, r.Y + (r.Height - 16) / 2, 16, 16);
                        x += 18;
                    }
                    TextRenderer.DrawText(g, open[i].Text, Font, new Rectangle(x, r.Y, r.Right - x, r.Height), SystemColors.ControlText, TextFormatFlags.VerticalCenter);
                }
            }

            protected override void OnMouseClick(MouseEventArgs e)
            {
                base.OnMouseClick(e);
                if (m_kind == 2)
                {
                    m_zone.Expand();
                    return;
                }
                if (m_kind == 0)
                {
                    if (e.X >= Width - 20 && m_zone.m_active != null)
                        m_zone.m_active.Close();
                    else if (e.X >= Width - 40)
                        m_zone.Collapse();
                    return;
                }
                List<NDockingPanel> open = m_zone.OpenPanels;
                List<Rectangle> rects = TabRects(NMarkup.MeasureGraphics);
                for (int i = 0; i < rects.Count; i++)
                    if (rects[i].Contains(e.Location))
                        m_zone.ActivePanel = open[i];
            }
        }
    }

    /// <summary>A panel docked in a zone; it can be closed, redisplayed, auto-hidden and re-docked.</summary>
    public class NDockingPanel : Panel
    {
        private readonly NSizeInfo m_sizeInfo = new NSizeInfo();
        private readonly NTabInfo m_tabInfo = new NTabInfo();
        private CaptionVisibility m_captionVisibility;
        private bool m_closed;
        internal NDockingPanelHost Zone;

        public event PanelEventHandler Closed;

        public NDockingPanel()
        {
            m_sizeInfo.Changed = () => { if (Zone != null) Zone.SetPreferred(m_sizeInfo.PrefferedSize); };
            m_tabInfo.Changed = () => { if (Zone != null) Zone.UpdateState(); };
        }

        public NSizeInfo SizeInfo { get { return m_sizeInfo; } }
        public NTabInfo TabInfo { get { return m_tabInfo; } }
        public INDockZone ParentZone { get { return Zone; } }

        public CaptionVisibility CaptionVisibility
        {
            get { return m_captionVisibility; }
            set { m_captionVisibility = value; if (Zone != null) Zone.UpdateState(); }
        }

        internal bool IsClosed
        {
            get { return m_closed; }
        }

        public DockState DockState
        {
            get
            {
                if (m_closed || Zone == null)
                    return DockState.Hidden;
                return Zone.Collapsed ? DockState.AutoHidden : DockState.Docked;
            }
        }

        /// <summary>Docks the panel: Left, Right, Top or Bottom opens a new zone at that side of the target; Fill adds it as a tab.</summary>
        public void PerformDock(INDockZone zone, DockStyle style)
        {
            NDockingPanelHost target = (NDockingPanelHost)zone;
            m_closed = false;
            if (style == DockStyle.Fill && !target.IsContainer)
            {
                if (target != Zone)
                {
                    Detach();
                    target.AddPanel(this);
                }
                return;
            }
            Detach();
            NDockingPanelHost created = new NDockingPanelHost();
            created.SetPreferred(m_sizeInfo.PrefferedSize);
            target.AddZone(created, style == DockStyle.Fill ? DockStyle.Right : style);
            created.AddPanel(this);
        }

        internal void Detach()
        {
            if (Zone == null)
                return;
            NDockingPanelHost zone = Zone;
            Zone = null;
            zone.RemovePanel(this);
        }

        public void Close()
        {
            m_closed = true;
            if (Zone != null)
                Zone.UpdateState();
            if (Closed != null)
                Closed(this, new PanelEventArgs(this));
        }

        public void Display()
        {
            m_closed = false;
            if (Zone == null)
                return;
            Zone.ActivePanel = this;
            Zone.Expand();
        }

        public void AutoHide()
        {
            if (Zone != null)
                Zone.Collapse();
        }

        public void Redock()
        {
            if (Zone != null)
                Zone.Expand();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (Zone != null)
                Zone.UpdateState();
        }

        /// <summary>Selecting an open panel brings its tab to the front.</summary>
        protected override void Select(bool directed, bool forward)
        {
            base.Select(directed, forward);
            if (Zone != null && !m_closed)
                Zone.ActivePanel = this;
        }
    }

    /// <summary>Lays out a form's document area and docking panels.</summary>
    public class NDockManager : Component, ISupportInitialize
    {
        private readonly NDocumentManager m_documentManager = new NDocumentManager();
        private readonly NDocumentStyle m_documentStyle = new NDocumentStyle();
        private readonly NRootContainer m_rootContainer;
        private readonly NPalette m_palette = new NPalette();
        private Form m_form;

        public NDockManager()
        {
            NDockingPanelHost root = new NDockingPanelHost(m_documentManager.HostZone);
            root.Manager = this;
            m_rootContainer = new NRootContainer(root);
            m_documentStyle.Changed = () => m_documentManager.ImageList = m_documentStyle.ImageList;
        }

        public NDockManager(IContainer container) : this()
        {
            container.Add(this);
        }

        public NDocumentManager DocumentManager { get { return m_documentManager; } }
        public NDocumentStyle DocumentStyle { get { return m_documentStyle; } }
        public NRootContainer RootContainer { get { return m_rootContainer; } }
        public NPalette Palette { get { return m_palette; } }
        public ImageList ImageList { get; set; }
        public int RootContainerZIndex { get; set; }

        /// <summary>The host form; the dock area fills whatever its docked bars leave free.</summary>
        public Form Form
        {
            get { return m_form; }
            set
            {
                m_form = value;
                if (value == null)
                    return;
                value.Controls.Add(m_rootContainer.RootZone);
                m_rootContainer.RootZone.BringToFront();
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
