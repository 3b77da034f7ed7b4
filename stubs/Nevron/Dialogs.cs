// Stand-in for the Nevron .NET UI library: the task dialog, a modal message box with marked-up content.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
    [Flags]
    public enum TaskDialogButtons { OK = 1, Ok = OK, Yes = 2, No = 4, Cancel = 8 }

    public enum TaskDialogDisplayPosition { CenterScreen, ScreenCenter = CenterScreen, ParentCenter }

    public class NTaskDialogContent
    {
        public string Text { get; set; }
    }

    public class NTaskDialog : System.ComponentModel.Component
    {
        private readonly NTaskDialogContent m_content = new NTaskDialogContent();

        public NTaskDialog()
        {
            PredefinedButtons = TaskDialogButtons.OK;
            PreferredWidth = 400;
        }

        public NTaskDialogContent Content { get { return m_content; } }
        public TaskDialogButtons PredefinedButtons { get; set; }
        public TaskDialogDisplayPosition DisplayPosition { get; set; }
        public int PreferredWidth { get; set; }
        public string Title { get; set; }

        /// <summary>Shows the dialog modally and returns the pressed button as an int DialogResult.</summary>
        public int Show()
        {
            using (Form form = new Form())
            {
                form.Text = Title;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.MinimizeBox = form.MaximizeBox = form.ShowInTaskbar = false;
                Form owner = Form.ActiveForm;
                form.StartPosition = DisplayPosition == TaskDialogDisplayPosition.ParentCenter && owner != null
                    ? FormStartPosition.CenterParent : FormStartPosition.CenterScreen;

                string text = m_content.Text ?? "";
                int width = Math.Max(200, PreferredWidth);
                Size textSize = NMarkup.Measure(NMarkup.MeasureGraphics, text, form.Font, width - 24);
                ContentView view = new ContentView { Markup = text, Dock = DockStyle.Fill, Padding = new Padding(12) };

                FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 40, Padding = new Padding(6) };
                TaskDialogButtons wanted = PredefinedButtons == 0 ? TaskDialogButtons.OK : PredefinedButtons;
                AddButton(form, buttons, wanted, TaskDialogButtons.Cancel, "Cancel", DialogResult.Cancel);
                AddButton(form, buttons, wanted, TaskDialogButtons.No, "No", DialogResult.No);
                AddButton(form, buttons, wanted, TaskDialogButtons.Yes, "Yes", DialogResult.Yes);
                AddButton(form, buttons, wanted, TaskDialogButtons.OK, "OK", DialogResult.OK);

                form.Controls.Add(view);
                form.Controls.Add(buttons);
                form.ClientSize = new Size(width, textSize.Height + 24 + buttons.Height);
                return (int)(owner != null ? form.ShowDialog(owner) : form.ShowDialog());
            }
        }

        private static void AddButton(Form form, FlowLayoutPanel panel, TaskDialogButtons wanted, TaskDialogButtons which, string text, DialogResult result)
        {
            if ((wanted & which) == 0)
                return;
            Button button = new Button { Text = text, DialogResult = result };
            panel.Controls.Add(button);
            if (form.CancelButton == null || result == DialogResult.Cancel)
                form.CancelButton = button;
            form.AcceptButton = button;
        }

        private class ContentView : Control
        {
            public string Markup;

            public ContentView()
            {
                SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                Rectangle r = ClientRectangle;
                r.Inflate(-12, -12);
                NMarkup.Draw(e.Graphics, Markup, Font, ForeColor, r, ContentAlignment.TopLeft);
            }
        }
    }
}
