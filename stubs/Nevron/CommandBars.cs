// Stand-in for the Nevron .NET UI library: command contexts, menu bar, toolbars and context menus built on ToolStrip.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
    public enum CommandStyle { Default, ImageAndText }

    public class CommandEventArgs : EventArgs
    {
        public CommandEventArgs(NCommand command)
        {
            Command = command;
        }

        public NCommand Command { get; private set; }
    }

    public delegate void CommandEventHandler(object sender, CommandEventArgs e);

    public class CommandContextEventArgs : EventArgs
    {
    }

    public delegate void CommandContextEventHandler(object sender, CommandContextEventArgs e);

    public class NCommandProperties
    {
        public NCommandProperties()
        {
            ImageIndex = -1;
        }

        public CommandStyle Style { get; set; }
        public ImageList ImageList { get; set; }
        public bool BeginGroup { get; set; }
        public bool Designable { get; set; }
        public bool FadeImage { get; set; }
        public bool ImageShadow { get; set; }
        public bool TooltipHeading { get; set; }
        public bool TooltipImage { get; set; }
        public int ID { get; set; }
        public int ImageIndex { get; set; }
        public object Tag { get; set; }
        public string Text { get; set; }
        public string TooltipText { get; set; }

        internal Image Image
        {
            get { return ImageFrom(ImageList); }
        }

        internal Image ImageFrom(ImageList list)
        {
            return list != null && ImageIndex >= 0 && ImageIndex < list.Images.Count ? list.Images[ImageIndex] : null;
        }

        internal void CopyTo(NCommandProperties p)
        {
            p.Style = Style;
            p.ImageList = ImageList;
            p.BeginGroup = BeginGroup;
            p.ID = ID;
            p.ImageIndex = ImageIndex;
            p.Tag = Tag;
            p.Text = Text;
            p.TooltipText = TooltipText;
        }
    }

    /// <summary>One visible item (menu entry, toolbar button or context menu entry).</summary>
    public class NCommand
    {
        private readonly NCommandProperties m_properties = new NCommandProperties();
        private readonly NCommandCollection m_commands = new NCommandCollection();
        internal ToolStripItem Item;
        internal NToolbar Toolbar;

        public NCommandProperties Properties
        {
            get { return m_properties; }
        }

        public NCommandCollection Commands
        {
            get { return m_commands; }
        }

        public bool Checked { get; set; }

        public override string ToString()
        {
            return m_properties.Text;
        }

        internal void Apply()
        {
            if (Item == null)
                return;
            Item.ToolTipText = m_properties.TooltipText ?? m_properties.Text;
            if (Item is ToolStripControlHost)
                return;
            Item.Text = m_properties.Text;
            Item.Image = m_properties.Image;
            if (Item is ToolStripButton)
            {
                Item.DisplayStyle = Item.Image == null ? ToolStripItemDisplayStyle.Text
                    : m_properties.Style == CommandStyle.ImageAndText ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Image;
            }
        }
    }

    public class NCommandCollection : NItemList<NCommand>
    {
        internal Action Changed;

        public void Add(NCommand command)
        {
            m_list.Add(command);
            if (Changed != null)
                Changed();
        }

        public void AddRange(NCommand[] commands)
        {
            foreach (NCommand command in commands)
                Add(command);
        }
    }

    /// <summary>A command definition; each toolbar or menu showing it gets its own NCommand.</summary>
    public class NCommandContext
    {
        private readonly NCommandProperties m_properties = new NCommandProperties();
        private readonly NCommandContextCollection m_contexts = new NCommandContextCollection();
        private readonly List<NCommand> m_commands = new List<NCommand>();
        private Keys m_shortcut;
        internal NCommandContextCollection Owner;

        public event CommandContextEventHandler Executed;

        public NCommandProperties Properties
        {
            get { return m_properties; }
        }

        public NCommandContextCollection Contexts
        {
            get { return m_contexts; }
        }

        public int RangeID { get; set; }

        public static NCommandContext CreateContext(string text, int id, ImageList imageList, int imageIndex, int rangeId, Keys? shortcut, bool beginGroup)
        {
            NCommandContext context = new NCommandContext();
            context.m_properties.Text = text;
            context.m_properties.ID = id;
            context.m_properties.ImageList = imageList;
            context.m_properties.ImageIndex = imageIndex;
            context.m_properties.BeginGroup = beginGroup;
            context.RangeID = rangeId;
            context.m_shortcut = shortcut ?? Keys.None;
            return context;
        }

        public NCommand[] GetCommands()
        {
            return m_commands.ToArray();
        }

        public void UpdateCommands()
        {
            foreach (NCommand command in m_commands)
                command.Apply();
        }

        internal void RaiseExecuted()
        {
            if (Executed != null)
                Executed(this, new CommandContextEventArgs());
        }

        internal IEnumerable<NCommand> AllCommands()
        {
            foreach (NCommand command in m_commands)
                yield return command;
            foreach (NCommandContext child in m_contexts)
                foreach (NCommand command in child.AllCommands())
                    yield return command;
        }

        internal void Forget(NToolbar toolbar)
        {
            m_commands.RemoveAll(c => c.Toolbar == toolbar);
            foreach (NCommandContext child in m_contexts)
                child.Forget(toolbar);
        }

        internal ToolStripItem CreateItem(NToolbar toolbar, bool menu)
        {
            NCommand command = new NCommand();
            command.Toolbar = toolbar;
            m_properties.CopyTo(command.Properties);
            command.Item = CreateItem(menu);
            m_commands.Add(command);
            command.Apply();
            return command.Item;
        }

        internal virtual ToolStripItem CreateItem(bool menu)
        {
            if (!menu)
            {
                ToolStripButton button = new ToolStripButton { TextImageRelation = TextImageRelation.ImageBeforeText };
                button.Click += (s, e) => RaiseExecuted();
                return button;
            }
            ToolStripMenuItem item = new ToolStripMenuItem();
            foreach (NCommandContext child in m_contexts)
            {
                if (child.m_properties.BeginGroup && item.DropDownItems.Count > 0)
                    item.DropDownItems.Add(new ToolStripSeparator());
                item.DropDownItems.Add(child.CreateItem(null, true));
            }
            if (m_contexts.Count == 0)
            {
                item.ShortcutKeys = m_shortcut;
                item.Click += (s, e) => RaiseExecuted();
            }
            return item;
        }
    }

    /// <summary>A toolbar combo box; choosing an entry raises Executed.</summary>
    public class NComboBoxCommandContext : NCommandContext
    {
        private readonly NComboBox m_comboBox = new NComboBox();

        public NComboBoxCommandContext()
        {
            m_comboBox.Editable = false;
            m_comboBox.SelectionCommitted += (s, e) => RaiseExecuted();
        }

        public NComboBox ComboBox
        {
            get { return m_comboBox; }
        }

        public NListBoxItemCollection Items
        {
            get { return m_comboBox.Items; }
        }

        public NListProperties ListProperties
        {
            get { return m_comboBox.ListProperties; }
        }

        internal override ToolStripItem CreateItem(bool menu)
        {
            return new ToolStripControlHost(m_comboBox) { AutoSize = false, Width = Math.Max(m_comboBox.Width, 130) };
        }
    }

    public class NCommandContextCollection : NItemList<NCommandContext>
    {
        public NCommandContextCollection()
        {
            UniqueIDOnly = true;
        }

        public bool UniqueIDOnly { get; set; }

        /// <summary>Adds a context, taking it out of the collection that held it before.</summary>
        public void Add(NCommandContext context)
        {
            if (m_list.Contains(context))
                return;
            if (UniqueIDOnly && ContextFromID(context.Properties.ID) != null)
                throw new ArgumentException("A context with ID " + context.Properties.ID + " already exists.");
            if (context.Owner != null)
                context.Owner.m_list.Remove(context);
            context.Owner = this;
            m_list.Add(context);
        }

        /// <summary>Finds a context by ID in this collection or, failing that, among the children.</summary>
        public NCommandContext ContextFromID(int id)
        {
            foreach (NCommandContext context in m_list)
                if (context.Properties.ID == id)
                    return context;
            foreach (NCommandContext context in m_list)
            {
                NCommandContext found = context.Contexts.ContextFromID(id);
                if (found != null)
                    return found;
            }
            return null;
        }
    }

    public class NCommandManager
    {
        private readonly NCommandBarsManager m_owner;

        internal NCommandManager(NCommandBarsManager owner)
        {
            m_owner = owner;
        }

        public ArrayList GetAllCommands(bool visibleOnly)
        {
            ArrayList all = new ArrayList();
            foreach (NCommandContext context in m_owner.Contexts)
                foreach (NCommand command in context.AllCommands())
                    if (!visibleOnly || (command.Item != null && command.Item.Visible))
                        all.Add(command);
            return all;
        }
    }

    /// <summary>Shows the manager's contexts whose RangeID equals DefaultRangeID.</summary>
    public abstract class NToolbar
    {
        internal NCommandBarsManager Manager;
        internal ToolStrip Strip;

        public string Text { get; set; }
        public int DefaultRangeID { get; set; }
        public bool AllowRename { get; set; }
        public bool AllowHide { get; set; }

        internal abstract bool IsMenu { get; }

        public void Reset(bool recreate)
        {
            if (Manager == null)
                return;
            if (Strip == null)
                Strip = IsMenu ? new MenuStrip() : new ToolStrip();
            Strip.Text = Text;
            Strip.Items.Clear();
            foreach (NCommandContext context in Manager.Contexts)
            {
                context.Forget(this);
                if (context.RangeID != DefaultRangeID)
                    continue;
                if (context.Properties.BeginGroup && Strip.Items.Count > 0)
                    Strip.Items.Add(new ToolStripSeparator());
                Strip.Items.Add(context.CreateItem(this, IsMenu));
            }
            Manager.Attach(this);
        }
    }

    public class NMenuBar : NToolbar
    {
        internal override bool IsMenu
        {
            get { return true; }
        }
    }

    public class NDockingToolbar : NToolbar
    {
        public NDockingToolbar(NCommandBarsManager manager)
        {
            Manager = manager;
        }

        internal override bool IsMenu
        {
            get { return false; }
        }
    }

    public class NToolbarCollection : NItemList<NToolbar>
    {
        private readonly NCommandBarsManager m_owner;

        internal NToolbarCollection(NCommandBarsManager owner)
        {
            m_owner = owner;
        }

        public void Add(NToolbar toolbar)
        {
            toolbar.Manager = m_owner;
            m_list.Add(toolbar);
        }
    }

    /// <summary>Owns the command contexts of a form and the menu bar and toolbars built from them.</summary>
    public class NCommandBarsManager : Component
    {
        private readonly Form m_form;
        private readonly NCommandContextCollection m_contexts = new NCommandContextCollection();
        private readonly NToolbarCollection m_toolbars;
        private readonly NCommandManager m_commandManager;
        private readonly NPalette m_palette = new NPalette();

        public NCommandBarsManager(Form form)
        {
            m_form = form;
            m_toolbars = new NToolbarCollection(this);
            m_commandManager = new NCommandManager(this);
        }

        public NCommandContextCollection Contexts { get { return m_contexts; } }
        public NToolbarCollection Toolbars { get { return m_toolbars; } }
        public NCommandManager CommandManager { get { return m_commandManager; } }
        public NPalette Palette { get { return m_palette; } }

        public void BeginUpdate()
        {
            m_form.SuspendLayout();
        }

        public void EndUpdate(bool refresh)
        {
            if (refresh)
                foreach (NCommand command in m_commandManager.GetAllCommands(false))
                    command.Apply();
            m_form.ResumeLayout(refresh);
        }

        /// <summary>Puts the strips on the form, the first toolbar topmost.</summary>
        internal void Attach(NToolbar toolbar)
        {
            if (toolbar.Strip.Parent != m_form)
                m_form.Controls.Add(toolbar.Strip);
            if (toolbar.Strip is MenuStrip)
                m_form.MainMenuStrip = (MenuStrip)toolbar.Strip;
            List<NToolbar> list = new List<NToolbar>();
            foreach (NToolbar t in m_toolbars)
                list.Add(t);
            for (int i = list.Count - 1; i >= 0; i--)
                if (list[i].Strip != null && list[i].Strip.Parent == m_form)
                    list[i].Strip.SendToBack();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (NToolbar toolbar in m_toolbars)
                    if (toolbar.Strip != null)
                        toolbar.Strip.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>A pop-up menu of NCommands; a click on a leaf raises CommandClick.</summary>
    public class NContextMenu
    {
        private readonly NCommandCollection m_commands = new NCommandCollection();
        private ContextMenuStrip m_strip;

        public event CommandEventHandler CommandClick;

        public ImageList ImageList { get; set; }

        public NCommandCollection Commands
        {
            get { return m_commands; }
        }

        /// <summary>Shows the menu at a point given in screen coordinates.</summary>
        public void Show(Control control, Point screenPoint)
        {
            if (m_strip != null)
                m_strip.Dispose();
            m_strip = new ContextMenuStrip();
            foreach (NCommand command in m_commands)
                m_strip.Items.Add(Build(command));
            m_strip.Show(control, control.PointToClient(screenPoint));
        }

        private ToolStripMenuItem Build(NCommand command)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(command.Properties.Text, command.Properties.ImageFrom(command.Properties.ImageList ?? ImageList));
            item.ToolTipText = command.Properties.TooltipText;
            foreach (NCommand child in command.Commands)
                item.DropDownItems.Add(Build(child));
            if (command.Commands.Count == 0)
                item.Click += (s, e) => { if (CommandClick != null) CommandClick(this, new CommandEventArgs(command)); };
            return item;
        }
    }
}
