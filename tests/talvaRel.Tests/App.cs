using System;
using System.Linq;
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
                    m_main = new DalsafenIDE();
                    m_main.Show();
                    Application.DoEvents();
                }
                return m_main;
            }
        }

        /// <summary>
        /// Answers the next modal dialog: fill (if any) sees it first, then it closes with result.
        /// </summary>
        public static void AnswerNext(DialogResult result, Action<Form> fill = null)
        {
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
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
