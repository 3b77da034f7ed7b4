using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using talvaRel.Main;

// the program keeps its state in static classes, so the tests run one at a time
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace talvaRel.Tests
{
    /// <summary>
    /// The program's main window, started once as Program.Main starts it, on working data of
    /// its own.
    /// </summary>
    public static class App
    {
        private static DalsafenIDE m_main;

        public static DalsafenIDE Main
        {
            get
            {
                if (m_main == null)
                {
                    TestData.FreshDatabases();
                    WatchUnansweredDialogs();
                    m_main = new DalsafenIDE();
                    m_main.Show();
                    Application.DoEvents();
                }
                return m_main;
            }
        }

        /// <summary>
        /// A modal dialog that no test answers (an error the program reports in a message box, say)
        /// would keep the run waiting for ever: after a minute it is written to the console and
        /// cancelled, so the test goes on and fails where it looks for what the dialog stopped.
        /// </summary>
        static void WatchUnansweredDialogs()
        {
            Form open = null;
            DateTime since = DateTime.Now;
            Timer timer = new Timer { Interval = 1000 };
            timer.Tick += (s, e) =>
            {
                Form dialog = OpenDialog();
                if (dialog != open)
                {
                    open = dialog;
                    since = DateTime.Now;
                }
                else if (dialog != null && DateTime.Now - since > TimeSpan.FromMinutes(1))
                {
                    Console.Error.WriteLine("Unanswered dialog \"" + dialog.Text + "\": " +
                        string.Join(" | ", Texts(dialog).Where(t => t.Length > 0)));
                    dialog.DialogResult = DialogResult.Cancel;
                    open = null;
                }
            };
            timer.Start();
        }

        static System.Collections.Generic.IEnumerable<string> Texts(Control control)
        {
            return new[] { MessageText(control) ?? control.Text }
                .Concat(control.Controls.Cast<Control>().SelectMany(Texts));
        }

        /// <summary>The text of a message box (Mono keeps it in a field of its own); null for another control.</summary>
        public static string MessageText(Control box)
        {
            FieldInfo text = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return text != null ? (string)text.GetValue(box) : null;
        }

        /// <summary>The modal dialog shown last, or null.</summary>
        static Form OpenDialog()
        {
            return Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
        }

        /// <summary>
        /// Answers the next modal dialog: fill (if any) sees it first, then it closes with result.
        /// </summary>
        public static void AnswerNext(DialogResult result, Action<Form> fill = null)
        {
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form dialog = OpenDialog();
                if (dialog == null)
                    return;
                timer.Stop();
                timer.Dispose();
                if (fill != null)
                    fill(dialog);
                dialog.DialogResult = result;
            };
            timer.Start();
        }

        /// <summary>
        /// Runs a main menu or toolbar command as a click on it does.
        /// </summary>
        public static void Execute(string tag)
        {
            var context = Globals.Forms.CommandBarsManager.Contexts.Cast<Nevron.UI.WinForm.Controls.NCommandContext>()
                .SelectMany(c => new[] { c }.Concat(c.Contexts.Cast<Nevron.UI.WinForm.Controls.NCommandContext>()))
                .First(c => c.Properties.Tag != null && c.Properties.Tag.ToString() == tag);
            talvaRel.Events.EventsTree.MainIDE_Executed(context, null);
        }
    }
}
