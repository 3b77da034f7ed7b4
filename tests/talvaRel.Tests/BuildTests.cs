/*
 * Drives the program's main window through its toolbar commands and checks what Build, Platform
 * and Editor produce. DrawSystem draws a small system and writes its variable value and condition
 * straight into the database. RunBuild then arms a dialog answer and runs the Build command. Each
 * build test checks the build dialog's log and code page, the generated .mq4 and .ex4 files, the
 * Output pane and the errors list. All tests share the single App.Main window. Options changed
 * with SetOption are put back, and the system is closed, in each test's finally block.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MindFusion.Diagramming;
using talvaRel.BLL;
using talvaRel.Classes;
using talvaRel.Classes.Drawing;
using talvaRel.Classes.Node;
using talvaRel.Model;
using talvaRel.UX.Forms;
using Xunit;

namespace talvaRel.Tests
{
    public class BuildTests
    {
        /// <summary>
        /// Element guids of the iMA and Print platform functions; every Print node DrawSystem
        /// builds uses the same one.
        /// </summary>
        const string IMA = "a0000000-0000-4000-8000-000000000004", PRINT = "a0000000-0000-4000-8000-000000000010";

        /// <summary>
        /// Opens a new system drawn as start, helper (a drawing function: start, Print, end), iMA,
        /// level = 1.5, check (level > _iMA, with open extra parentheses; none when not configured):
        /// true Print, end; false end2.
        /// </summary>
        static void DrawSystem(string name, bool configured = true, int open = 0)
        {
            Utilities.LoadSystem(name, null);
            // The cast assumes the freshly loaded system's drawing is the active document.
            DrawingTab tab = (DrawingTab)Globals.Active.ActiveDocument;
            string system = Globals.Active.SelectedSystem.SystemGuid;
            var helper = new dtoFunction(Guid.NewGuid().ToString(), name) { Name = "helper", Type = "function-drawing", SystemGuid = system };
            var helperTab = new DrawingTab(ref helper, false);
            Globals.Active.DocumentManager.AddDocument(helperTab);
            // Inside helper's own drawing, Print is chained between that drawing's start and end.
            var print = NodeFactory.Build("Print", "function-platform", "treeview", helperTab, new PointF(20, 80), PRINT, system);
            Chain(helperTab, print);

            // The call node carries helper's element guid, so the main drawing calls the helper
            // drawing; the expected code shows "_helper =helper();".
            var call = NodeFactory.Build("helper", "function-drawing", "new", tab, new PointF(20, 60), helper.ElementGuid, system);
            var ima = NodeFactory.Build("iMA", "function-platform", "treeview", tab, new PointF(20, 100), IMA, system);
            var level = tab.AddNode("level", "variable", new PointF(20, 140));
            var check = tab.AddNode("check", "logic", new PointF(20, 180));
            print = NodeFactory.Build("Print", "function-platform", "treeview", tab, new PointF(120, 180), PRINT, system);
            var end2 = tab.AddNode("end2", "end", new PointF(120, 230));
            Chain(tab, call, ima, level, check, print);
            // Chain has already linked check's port 0 to print (the true branch); port 1 is linked
            // here to end2 (the false branch).
            tab.Diagram.Factory.CreateDiagramLink(check, 1, end2, 0);
            // Saved before the database edits below, because First throws when the level
            // variable's row is not there yet.
            DrawingUtil.SaveAll();

            using (var dal = new PlatformDAL<Variable>())
            {
                dal.Table.First(v => v.ElementGuid == ((TagType)level.Tag).ElementGuid).Value = "1.5";
                dal.SaveChanges();
            }
            // With configured false, check gets no condition row, and the build writes the "not
            // configured" branch "if( 0 != 0 )".
            if (configured)
                using (var dal = new PlatformDAL<Condition>())
                {
                    // One row reads level > _iMA, where _iMA is the variable that holds the iMA
                    // node's result. With open 0 this becomes "if ( ( level > _iMA ))". With open
                    // 2 the parentheses stay unclosed and the compiler reports error 106.
                    dal.Table.Add(new Condition { ElementGuid = ((TagType)check.Tag).ElementGuid, LeftOperand = "level", Operator = "GREATER_THAN", RightOperand = "_iMA", NextOperation = "", NumOpenParenthesis = open, ConditionOrder = 1 });
                    dal.SaveChanges();
                }
        }

        /// <summary>Puts the nodes, in a row, between the start and the end of a new drawing.</summary>
        internal static void Chain(DrawingTab tab, params TableNode[] nodes)
        {
            Diagram d = tab.Diagram;
            // Removes the new drawing's direct start-to-end link, assumed to be its first link, so
            // start leads only into the chain.
            d.Links.Remove(d.Links[0]);
            var row = new List<TableNode> { d.Nodes.OfType<Node>().First(n => n.NodeType == "start") };
            row.AddRange(nodes);
            row.Add(d.Nodes.OfType<Node>().First(n => n.NodeType == "end"));
            // Each node's port 0 is linked to the next node's port 0; for Chain(tab, a, b) that
            // gives start→a, a→b and b→end.
            for (int i = 1; i < row.Count; i++)
                d.Factory.CreateDiagramLink(row[i - 1], 0, row[i], 0);
        }

        /// <summary>
        /// Runs the toolbar's Build; the dialog is closed with closeResult once its log holds until
        /// (by default: the build ended). Gives the dialog's log and its MQL4 code page.
        /// </summary>
        internal static string[] RunBuild(string until = null, DialogResult closeResult = DialogResult.OK)
        {
            string[] result = null;
            // The answer is armed before Execute, because the build dialog is modal and Execute
            // returns only once it closes. The fill pumps messages so the build can progress while
            // it waits.
            App.AnswerNext(closeResult, f =>
            {
                var form = (form_Build)f;
                DateTime deadline = DateTime.Now.AddMinutes(2);
                // With until null this waits for either "Build Success" or "Build Failed";
                // otherwise it waits for the given text. After two minutes it stops waiting and
                // reads whatever the log holds.
                while ((until != null ? !form.Log.Contains(until) : !new[] { "Build Success", "Build Failed" }.Any(form.Log.Contains))
                       && DateTime.Now < deadline)
                    Application.DoEvents();
                // Single throws unless the dialog holds exactly one TextBox, the code page.
                result = new[] { form.Log, Controls(form).OfType<TextBox>().Single().Text };
            });
            App.Execute("button-build");
            // The fill ran before the dialog closed, so result is already set here; it stays null
            // if no dialog appeared.
            return result;
        }

        static IEnumerable<Control> Controls(Control c)
        {
            // Depth first, each control comes before its own children.
            return c.Controls.Cast<Control>().SelectMany(k => new[] { k }.Concat(Controls(k)));
        }

        static string Output { get { return Globals.Forms.OutputOutputTextBox.Text; } }

        /// <summary>Closes the open system, saying yes to closing and no to saving.</summary>
        static void CloseSystem()
        {
            // The inner answer is armed only once the first dialog is answered, so Yes goes to the
            // closing question and No to the save question that follows.
            App.AnswerNext(DialogResult.Yes, f => App.AnswerNext(DialogResult.No));
            Utilities.CloseSystem();
        }

        static string SetOption(string name, string value)
        {
            var options = new Options();
            // The old value is returned so the caller can restore it, since options outlive each
            // test.
            string old = options.GetValue(name);
            options.SetValue(name, value);
            return old;
        }

        static string TempDir()
        {
            // A new guid-named folder on every call, so no test sees another's files.
            string dir = Path.Combine(Path.GetTempPath(), "dalsafen-tests", Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void BuildWritesTheMql4OfTheDrawingsCompilesAndCopiesIt()
        {
            var main = App.Main;
            string eaOutput = TempDir();
            // EAOutput is where the build copies the finished .mq4, checked further down.
            string old = SetOption("EAOutput", eaOutput);
            try
            {
                DrawSystem("buildsys");
                using (var variables = new PlatformDAL<Variable>())
                using (var messages = new PlatformDAL<talvaRel.Model.Message>())
                {
                    string level = variables.Table.First(v => v.Name == "level" && v.SystemGuid == Globals.Active.SelectedSystem.SystemGuid).ElementGuid;
                    // Two enabled messages are put on the level variable; the expected code then
                    // prints it with DoubleToStr(level, 6).
                    messages.Table.Add(new talvaRel.Model.Message { ElementGuid = level, Type = "this.m_cmData.CheckBoxSendMessage", bEnabled = 1, MessageId = 100 });
                    messages.Table.Add(new talvaRel.Model.Message { ElementGuid = level, Type = "this.m_cmData.CheckBoxThisValue", bEnabled = 1, MessageId = 200 });
                    messages.SaveChanges();
                }
                string[] build = RunBuild();
                string mq4 = Path.Combine(Globals.Folder.Base, "experts", "buildsys.mq4");
                string code = File.ReadAllText(mq4);

                Assert.Contains("Build Success", build[0]);
                Assert.Contains("Result: 0 errors", build[0]);
                Assert.Contains("(Start) genxml", build[0]);
                // The code page shows \r\n line endings, so they are normalised before comparing
                // with the file.
                Assert.Equal(code.Trim(), build[1].Replace("\r\n", "\n").Trim());
                Assert.Contains("void OnTick()", Output);
                foreach (string part in new[] { "int OnInit()", "void OnDeinit(const int reason)", "double level = 0;", "double _iMA = 0.0;",
                    "_helper =helper();", "_iMA =iMA(CHART,PERIOD_CURRENT,14,0,MODE_SMA,PRICE_CLOSE,1);", "level = 1.5;",
                    "if ( ( level > _iMA ))", "Print(\"\");", "DoubleToStr(level, 6));\nPrint(", "}\nelse\n{", "int helper()", "return (0);" })
                    Assert.Contains(part, code.Replace(Environment.NewLine, "\n"));
                string onTick = code.Substring(code.IndexOf("void OnTick()"));
                // Each marker's position in OnTick; the sequence equals its sorted copy only when
                // the markers appear in the listed order.
                var order = new[] { "_helper =", "_iMA =", "level = 1.5", "if (", "Print(\"\")", "else" }.Select(t => onTick.IndexOf(t));
                Assert.Equal(order.OrderBy(i => i), order);
                // The compiled .ex4 lies beside the source only when compiling succeeded.
                Assert.True(File.Exists(Path.ChangeExtension(mq4, ".ex4")));
                Assert.Equal(code, File.ReadAllText(Path.Combine(eaOutput, "buildsys.mq4")));
                // The first build of a new system gives BuildNumber 1.
                Assert.Equal(1, Globals.Active.SelectedSystem.BuildNumber);
                Assert.Contains(Globals.Forms.TaskListListView.Items.Cast<ListViewItem>(), r => r.SubItems[1].Text == "BuildSuccess" && r.SubItems[2].Text == mq4);
            }
            finally
            {
                SetOption("EAOutput", old);
                CloseSystem();
            }
        }

        [Fact]
        public void AFunctionIsCalledWithItsArgumentsInTheOrderOfItsPrototype()
        {
            var f = new dtoFunction { Name = "f", Parameters = new List<dtoVariable> {
                new dtoVariable { Name = "b", DataType = "int", Value = "2", DisplayOrder = 2 },
                new dtoVariable { Name = "a", DataType = "int", Value = "1", DisplayOrder = 1 } } };
            // The parameters are listed b then a, but both the prototype and the call follow
            // DisplayOrder: a=1 first, then b=2.
            var function = new talvaRel.BLL.Engines.Mql4.Mql4Function(f, new List<string>());
            Assert.Equal("void f(int a,int b)", function.Prototype);
            Assert.Equal("f(1,2);", function.Call);
        }

        [Fact]
        public void UnconfiguredLogicBuildsAsABranchThatNeverRuns()
        {
            var main = App.Main;
            DrawSystem("opensys", configured: false);
            try
            {
                string[] build = RunBuild();
                Assert.Contains("Build Success", build[0]);
                Assert.Contains("// Logic check not configured correctly", build[1]);
                Assert.Contains("if( 0 != 0 )", build[1]);
                Assert.DoesNotContain("Copy from", build[0]);
            }
            finally { CloseSystem(); }
        }

        [Fact]
        public void RejectedSourceFailsWithTheCompilerLinesInOutput()
        {
            var main = App.Main;
            string eaOutput = TempDir();
            string old = SetOption("EAOutput", eaOutput);
            // With open 2 the generated condition leaves '(' unclosed, so the build fails and
            // nothing reaches EAOutput.
            DrawSystem("failsys", open: 2);
            try
            {
                string[] build = RunBuild();
                Assert.Contains("Build Failed", build[0]);
                Assert.Contains("failsys.mq4 : error 106: '(' is not closed", Output);
                Assert.False(File.Exists(Path.Combine(eaOutput, "failsys.mq4")));
            }
            finally
            {
                SetOption("EAOutput", old);
                CloseSystem();
            }
        }

        [Fact]
        public void TheCompileResultIsARowOfTheErrorsAndWarningsList()
        {
            var main = App.Main;
            ListView errors = Globals.Forms.TaskListListView;
            DrawSystem("rowsys", open: 2);
            try
            {
                // Clearing first leaves only this build's row in the list, which Single below
                // relies on.
                Globals.Message.Clear();
                RunBuild();
                ListViewItem row = errors.Items.Cast<ListViewItem>().Single();
                Assert.Equal("BuildError", row.SubItems[1].Text);
                Assert.Equal(Path.Combine(Globals.Folder.Base, "experts", "rowsys.mq4"), row.SubItems[2].Text);
                Assert.Contains("rowsys.mq4 : error 106: '(' is not closed", row.Text);

                Globals.Forms.PanelOutputTaskList.Display();
                Application.DoEvents();
                row.Selected = true;
                string shown = null;
                // Reflection collects each control's Markup field. The ?. gives null for controls
                // without one, and Concat treats null as empty.
                App.AnswerNext(DialogResult.OK, d => shown = string.Concat(Controls(d).Select(c => c.GetType().GetField("Markup")?.GetValue(c))));
                // A double-click on the selected row opens the dialog that AnswerNext reads and
                // closes.
                SystemTests.Raise(errors, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
                Assert.Contains("error 106: '(' is not closed", shown);
                Globals.Message.Clear();
                Globals.Forms.PinWindows(true);
            }
            finally { CloseSystem(); }
        }

        [Fact]
        public void BuildNeedsAnOpenSystemAndCancelStopsBetweenSteps()
        {
            var main = App.Main;
            // With no system open, Start returns -1 and no dialog appears.
            Assert.Equal(-1, Build.Start());

            DrawSystem("cancelsys");
            try
            {
                // Cancel is pressed once the compile step has started, so the copy step must never
                // begin.
                string log = RunBuild("(Start) compile", DialogResult.Cancel)[0];
                Assert.DoesNotContain("(Start) copy", log);
                Assert.Contains("Build Cancelled", Output);
            }
            finally { CloseSystem(); }
        }

        [Fact]
        public void PlatformAndEditorStartTheProgramsOfTheirOptions()
        {
            var main = App.Main;
            string dir = TempDir(), started = Path.Combine(dir, "started.txt");
            foreach (string program in new[] { "terminal", "metaeditor" })
            {
                // Each script appends its own path and its arguments to started.txt; chmod makes
                // it runnable as a program.
                File.WriteAllText(Path.Combine(dir, program), "#!/bin/sh\necho \"$0 $*\" >> " + started + "\n");
                Process.Start("chmod", "+x " + Path.Combine(dir, program)).WaitForExit();
            }
            string platform = SetOption("platform", Path.Combine(dir, "terminal"));
            string editor = SetOption("editor", Path.Combine(dir, "metaeditor"));
            Utilities.LoadSystem("editsys", null);
            try
            {
                File.WriteAllText(Path.Combine(dir, "editsys.mq4"), "");
                App.Execute("button-platform");
                App.Execute("button-editor");
                // The programs run in their own processes, so this polls up to 100 times, 100 ms
                // apart, for both lines.
                for (int i = 0; i < 100 && (!File.Exists(started) || File.ReadAllLines(started).Length < 2); i++)
                    System.Threading.Thread.Sleep(100);
                // Sorted because the two processes may write in either order. Terminal gets no
                // argument, which leaves a trailing space; the editor gets editsys.mq4.
                string[] lines = File.ReadAllLines(started).OrderBy(l => l).ToArray();
                Assert.Equal(new[] { Path.Combine(dir, "metaeditor") + " " + Path.Combine(dir, "editsys.mq4"), Path.Combine(dir, "terminal") + " " }, lines);

                // A path with no program behind it makes Platform report "Platform not found:" in
                // Output.
                SetOption("platform", Path.Combine(dir, "none"));
                App.Execute("button-platform");
                Assert.Contains("Platform not found:" + Path.Combine(dir, "none"), Output);
            }
            finally
            {
                SetOption("platform", platform);
                SetOption("editor", editor);
                CloseSystem();
            }
        }
    }
}
