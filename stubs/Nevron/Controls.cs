// Stand-in for the Nevron .NET UI library: form, buttons, text and list controls, status bar, track bar and combo box on WinForms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI;

namespace Nevron.UI.WinForm.Controls
{
    public class NForm : Form
    {
        private readonly NPalette m_palette = new NPalette();

        public NPalette Palette
        {
            get { return m_palette; }
        }
    }

    public class NButton : Button
    {
    }

    public class NCheckBox : CheckBox
    {
        private readonly NButtonProperties m_buttonProperties = new NButtonProperties();

        public NButtonProperties ButtonProperties
        {
            get { return m_buttonProperties; }
        }
    }

    public class NRadioButton : RadioButton
    {
        private readonly NButtonProperties m_buttonProperties = new NButtonProperties();

        public NButtonProperties ButtonProperties
        {
            get { return m_buttonProperties; }
        }
    }

    public class NTextBox : TextBox
    {
        private readonly NBorder m_border = new NBorder();

        public NBorder Border
        {
            get { return m_border; }
        }
    }

    public class NRichTextBox : RichTextBox
    {
    }

    public class NListView : ListView
    {
        /// <summary>
        /// AlternateRows and AlternateRowColorBackColor are only stored and never read in this
        /// stub, so rows keep the plain ListView look, while Nevron's list view shades every other
        /// row when AlternateRows is set.
        /// </summary>
        public bool AlternateRows { get; set; }
        public Color AlternateRowColorBackColor { get; set; }
    }

    public class NNumericUpDown : NumericUpDown
    {
    }

    public class NProgressBar : ProgressBar
    {
    }

    public enum ProgressBarStyle { Marquee }

    public class NWaitingBarProperties
    {
        public ProgressBarStyle Style { get; set; }
        public bool DisplayText { get; set; }
    }

    /// <summary>A busy indicator: a progress bar that runs as a marquee once BeginWait is called.</summary>
    public class NWaitingBar : ProgressBar
    {
        private readonly NBorder m_border = new NBorder();
        private readonly NPalette m_palette = new NPalette();
        private readonly NWaitingBarProperties m_properties = new NWaitingBarProperties();

        public NBorder Border
        {
            get { return m_border; }
        }

        public NPalette Palette
        {
            get { return m_palette; }
        }

        public NWaitingBarProperties Properties
        {
            get { return m_properties; }
        }

        public void BeginWait()
        {
            Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            MarqueeAnimationSpeed = 50;
        }
    }

    /// <summary>Status bar whose NStatusBarPanels can each host a control over their area.</summary>
    public class NStatusBar : StatusBar
    {
        public bool Separators { get; set; }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            PlaceControls();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            PlaceControls();
        }

        internal void PlaceControls()
        {
            int total = ClientSize.Width - (SizingGrip ? 16 : 0), used = 0, springs = 0;
            foreach (StatusBarPanel panel in Panels)
            {
                if (panel.AutoSize == StatusBarPanelAutoSize.Spring)
                    springs++;
                else
                    used += Math.Max(panel.Width, panel.MinWidth);
            }
            int x = 0;
            foreach (StatusBarPanel panel in Panels)
            {
                int width = panel.AutoSize == StatusBarPanelAutoSize.Spring
                    ? Math.Max(panel.MinWidth, (total - used) / springs)
                    : Math.Max(panel.Width, panel.MinWidth);
                NStatusBarPanel hosting = panel as NStatusBarPanel;
                if (hosting != null && hosting.Control != null)
                {
                    if (hosting.Control.Parent != this)
                        Controls.Add(hosting.Control);
                    hosting.Control.SetBounds(x + 2, 2, Math.Max(0, width - 4), Math.Max(0, ClientSize.Height - 3));
                }
                x += width;
            }
        }
    }

    public class NStatusBarPanel : StatusBarPanel
    {
        private Control m_control;

        public Control Control
        {
            get { return m_control; }
            set
            {
                if (m_control != null && m_control.Parent != null)
                    m_control.Parent.Controls.Remove(m_control);
                m_control = value;
                NStatusBar bar = Parent as NStatusBar;
                if (bar != null)
                    bar.PlaceControls();
            }
        }
    }

    /// <summary>Slider hosting a WinForms TrackBar; its value is reached through TrackBarElement.</summary>
    public class NTrackBar : Control, ISupportInitialize
    {
        private readonly TrackBar m_bar = new TrackBar();
        private readonly NTrackBarElement m_element;

        public NTrackBar()
        {
            m_bar.AutoSize = false;
            m_bar.Dock = DockStyle.Fill;
            Controls.Add(m_bar);
            m_element = new NTrackBarElement(m_bar);
        }

        public NTrackBarElement TrackBarElement
        {
            get { return m_element; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>Split button: a face click raises Click and MouseClick; the arrow lists Commands, and a pick raises
    /// CommandClick for it and then the MouseClick of the press that opened the list.</summary>
    public class NOptionButton : Button
    {
        private readonly NCommandCollection m_commands = new NCommandCollection();
        private NCommand m_current;
        private bool m_arrowPressed;
        private MouseEventArgs m_arrowClick;

        public event CommandEventHandler CommandClick;

        public NOptionButton()
        {
            ShowArrow = true;
            ArrowWidth = 14;
            m_commands.Changed = UpdateFace;
        }

        public NCommandCollection Commands
        {
            get { return m_commands; }
        }

        public bool ShowArrow { get; set; }
        public int ArrowWidth { get; set; }

        private bool HasArrow
        {
            get { return ShowArrow && m_commands.Count > 0; }
        }

        private void UpdateFace()
        {
            if (m_current == null && m_commands.Count > 0)
                m_current = m_commands[0];
            if (m_current == null)
                return;
            Image = m_current.Properties.Image;
            ImageAlign = ContentAlignment.MiddleLeft;
            TextImageRelation = TextImageRelation.ImageBeforeText;
            Padding = new Padding(2, 0, HasArrow ? ArrowWidth : 0, 0);
            NMarkup.SetTip(this, m_current.Properties.TooltipText ?? m_current.Properties.Text);
        }

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            m_arrowPressed = HasArrow && mevent.X >= Width - ArrowWidth;
            base.OnMouseDown(mevent);
        }

        protected override void OnClick(EventArgs e)
        {
            if (m_arrowPressed)
            {
                ShowCommands();
                return;
            }
            base.OnClick(e);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            bool arrow = m_arrowPressed;
            m_arrowPressed = false;
            if (!arrow)
                base.OnMouseClick(e);
            else
                m_arrowClick = e;
        }

        private void ShowCommands()
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            foreach (NCommand command in m_commands)
            {
                NCommand c = command;
                menu.Items.Add(c.Properties.Text, c.Properties.Image, (s, e) =>
                {
                    if (CommandClick != null)
                        CommandClick(this, new CommandEventArgs(c));
                    if (m_arrowClick != null)
                        base.OnMouseClick(m_arrowClick);
                });
            }
            menu.Show(this, new Point(0, Height));
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            if (!HasArrow)
                return;
            int x = Width - ArrowWidth, y = Height / 2;
            pevent.Graphics.DrawLine(SystemPens.ControlDark, x, 4, x, Height - 5);
            int cx = x + ArrowWidth / 2;
            pevent.Graphics.FillPolygon(Enabled ? SystemBrushes.ControlText : SystemBrushes.GrayText,
                new[] { new Point(cx - 3, y - 1), new Point(cx + 4, y - 1), new Point(cx, y + 3) });
        }
    }

    public class NListBoxItem
    {
        public NListBoxItem(object text)
        {
            Text = text == null ? "" : text.ToString();
        }

        public string Text { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }

    /// <summary>The list behind the collections here: index, count and enumeration.</summary>
    public abstract class NItemList<T> : IEnumerable
    {
        internal readonly List<T> m_list = new List<T>();

        public T this[int index]
        {
            get { return m_list[index]; }
        }

        public int Count
        {
            get { return m_list.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return m_list.GetEnumerator();
        }
    }

    public class NListBoxItemCollection : NItemList<NListBoxItem>
    {
        internal Action Changed;

        public int Add(object item)
        {
            m_list.Add(item as NListBoxItem ?? new NListBoxItem(item));
            if (Changed != null)
                Changed();
            return m_list.Count - 1;
        }

        public void Clear()
        {
            m_list.Clear();
            if (Changed != null)
                Changed();
        }
    }

    public class NListProperties
    {
        public NListProperties()
        {
            ItemHeight = 16;
        }

        public bool ColumnOnLeft { get; set; }
        public int ItemHeight { get; set; }
    }

    /// <summary>Editable combo box: a text box, a drop-down button and a pop-up list of NListBoxItems.</summary>
    public class NComboBox : Control
    {
        private readonly TextBox m_edit = new TextBox();
        private readonly Control m_button = new ComboButton();
        private readonly NListBoxItemCollection m_items = new NListBoxItemCollection();
        private readonly NListProperties m_listProperties = new NListProperties();
        private ListBox m_list;
        private int m_selectedIndex = -1;
        private bool m_editable = true;

        public event EventHandler SelectedIndexChanged;
        internal event EventHandler SelectionCommitted;

        private class ComboButton : Control
        {
            protected override void OnPaint(PaintEventArgs e)
            {
                ControlPaint.DrawComboButton(e.Graphics, ClientRectangle, Enabled ? ButtonState.Normal : ButtonState.Inactive);
            }
        }

        public NComboBox()
        {
            m_edit.Dock = DockStyle.Fill;
            m_button.Dock = DockStyle.Right;
            m_button.Width = 17;
            Controls.Add(m_edit);
            Controls.Add(m_button);
            Size = new Size(121, m_edit.PreferredHeight);
            m_button.MouseDown += (s, e) => ToggleDrop();
            m_edit.MouseDown += (s, e) => { if (!m_editable) ToggleDrop(); };
            m_edit.KeyDown += Edit_KeyDown;
            m_edit.TextChanged += (s, e) => OnTextChanged(e);
            m_items.Changed = () => { if (m_selectedIndex >= m_items.Count) SetIndex(-1, false); };
        }

        public NListBoxItemCollection Items
        {
            get { return m_items; }
        }

        public NListProperties ListProperties
        {
            get { return m_listProperties; }
        }

        public TextBox EditControl
        {
            get { return m_edit; }
        }

        public bool Editable
        {
            get { return m_editable; }
            set
            {
                m_editable = value;
                m_edit.ReadOnly = !value;
                m_edit.BackColor = SystemColors.Window;
            }
        }

        public int DropDownWidth { get; set; }

        public override string Text
        {
            get { return m_edit.Text; }
            set { m_edit.Text = value; }
        }

        public int SelectedIndex
        {
            get { return m_selectedIndex; }
            set
            {
                if (value < -1 || value >= m_items.Count)
                    throw new ArgumentOutOfRangeException("value");
                SetIndex(value, false);
            }
        }

        private void SetIndex(int index, bool byUser)
        {
            bool changed = index != m_selectedIndex;
            m_selectedIndex = index;
            m_edit.Text = index >= 0 ? m_items[index].Text : (changed ? "" : m_edit.Text);
            if (changed && SelectedIndexChanged != null)
                SelectedIndexChanged(this, EventArgs.Empty);
            if (byUser && SelectionCommitted != null)
                SelectionCommitted(this, EventArgs.Empty);
        }

        public int FindString(string s)
        {
            for (int i = 0; i < m_items.Count; i++)
                if (m_items[i].Text.StartsWith(s ?? "", StringComparison.CurrentCultureIgnoreCase))
                    return i;
            return -1;
        }

        public int FindStringExact(string s)
        {
            for (int i = 0; i < m_items.Count; i++)
                if (string.Equals(m_items[i].Text, s, StringComparison.CurrentCultureIgnoreCase))
                    return i;
            return -1;
        }

        public void FillFromEnum(Type enumType)
        {
            m_items.Clear();
            foreach (object value in Enum.GetValues(enumType))
                m_items.Add(new NListBoxItem(value));
        }

        public void SetItemsAsAutoCompleteSource()
        {
            AutoCompleteStringCollection source = new AutoCompleteStringCollection();
            foreach (NListBoxItem item in m_items)
                source.Add(item.Text);
            m_edit.AutoCompleteCustomSource = source;
            m_edit.AutoCompleteSource = AutoCompleteSource.CustomSource;
        }

        private void Edit_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F4 || (e.Alt && e.KeyCode == Keys.Down))
                ToggleDrop();
            else if (e.KeyCode == Keys.Down && m_selectedIndex < m_items.Count - 1)
                SetIndex(m_selectedIndex + 1, true);
            else if (e.KeyCode == Keys.Up && m_selectedIndex > 0)
                SetIndex(m_selectedIndex - 1, true);
            else
                return;
            e.Handled = true;
        }

        /// <summary>Opens or closes the item list, shown on the form just below the combo box.</summary>
        private void ToggleDrop()
        {
            Form form = FindForm();
            if (m_list != null && m_list.Parent != null)
            {
                CloseDrop();
                return;
            }
            if (form == null || m_items.Count == 0)
                return;
            if (m_list == null)
            {
                m_list = new ListBox { IntegralHeight = false };
                m_list.MouseClick += (s, e) =>
                {
                    int index = m_list.IndexFromPoint(e.Location);
                    CloseDrop();
                    if (index >= 0)
                        SetIndex(index, true);
                };
                m_list.KeyDown += (s, e) =>
                {
                    if (e.KeyCode == Keys.Return && m_list.SelectedIndex >= 0)
                        SetIndex(m_list.SelectedIndex, true);
                    if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Escape)
                        CloseDrop();
                };
                m_list.LostFocus += (s, e) => CloseDrop();
            }
            m_list.Font = Font;
            m_list.Items.Clear();
            foreach (NListBoxItem item in m_items)
                m_list.Items.Add(item);
            m_list.SelectedIndex = m_selectedIndex;
            Point p = form.PointToClient(PointToScreen(new Point(0, Height)));
            int height = Math.Min(200, m_items.Count * Math.Max(m_list.ItemHeight, m_listProperties.ItemHeight) + 4);
            m_list.Bounds = new Rectangle(p.X, p.Y, Math.Max(Width, DropDownWidth), height);
            form.Controls.Add(m_list);
            m_list.BringToFront();
            m_list.Focus();
        }

        private void CloseDrop()
        {
            if (m_list == null || m_list.Parent == null)
                return;
            m_list.Parent.Controls.Remove(m_list);
            m_edit.Focus();
        }
    }
}
