/*
 * Drives the toolbox tree views of the main window the way a user would, and checks the database,
 * options, files and trees afterwards. Helpers add systems, functions, variables and logics
 * through PlatformDAL, optionally placing them in a tree, then right-click a node, read the
 * context menu that opened, and click an item by its text. Each dialog an action opens is answered
 * by App.AnswerNext, queued before the action. A callback can queue further answers for dialogs
 * opened from inside that dialog. Systems made here are named with a "tb" prefix so Dispose can
 * find their folders and drop them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using talvaRel.BLL;
using talvaRel.Classes.Tree;
using talvaRel.Events;
using talvaRel.Model;
using talvaRel.UX.Controls;
using talvaRel.UX.Forms;
using Xunit;

namespace talvaRel.Tests
{
    /// <summary>
    /// One instance per test: the constructor saves the custom indicator option and Dispose puts it
    /// back, so each test starts from the same option.
    /// </summary>
    public class ToolboxTests : IDisposable
    {
        /// <summary>
        /// Reaches the non-public members used below, static or instance, through reflection.
        /// </summary>
        const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
        /// <summary>
        /// Option value read before any test runs Change Folder, which overwrites it.
        /// </summary>
        private readonly string m_indicators;

        public ToolboxTests()
        {
            // The value is not used; only the access to App.Main matters, so the main window
            // exists before options are read and trees are searched.
            var main = App.Main;
            m_indicators = new Options().GetValue("Custom Indicator");
        }

        /// <summary>Restores the indicator folder and drops the folders of the systems made here.</summary>
        public void Dispose()
        {
            // Written back because Indicators stores a temporary folder in this option.
            new Options().SetValue("Custom Indicator", m_indicators);
            // ToList takes a snapshot first, since removing nodes while still enumerating the tree
            // would change the collection under the query; each "tb" folder is expected to sit
            // under a parent node.
            foreach (var tree in FormFactory.ToolBoxTreeviews)
                foreach (var folder in StartTests.AllNodes(tree.Nodes.Cast<NTreeNode>()).Where(n => n.Text.StartsWith("tb")).ToList())
                    ((NTreeNode)folder.Parent).Nodes.Remove(folder);
        }

        static NTreeViewEx Tree(string type)
        {
            // Single throws unless exactly one tree has the tag, e.g. "function" must match
            // exactly one tree tagged "toolbox-function".
            return FormFactory.ToolBoxTreeviews.Single(t => t.Tag.ToString() == "toolbox-" + type);
        }

        static NTreeNode Node(NTreeViewEx tree, string text)
        {
            // Variables appear as "name = value", so "vB" matches both "vB" and "vB = 0". When a
            // name occurs in several folders, the last match in AllNodes order wins; null means no
            // node, which the delete test relies on.
            return StartTests.AllNodes(tree.Nodes.Cast<NTreeNode>()).LastOrDefault(n => n.Text == text || n.Text.StartsWith(text + " = "));
        }

        static IEnumerable<Control> All(Control c)
        {
            // Every descendant, each control followed by its own children; the root control itself
            // is left out.
            return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
        }

        static IEnumerable<ToolStripMenuItem> Items(ToolStripItemCollection items)
        {
            // Menu items with their sub-menus, recursively; OfType skips separators and other
            // non-menu entries.
            return items.OfType<ToolStripMenuItem>().SelectMany(i => new[] { i }.Concat(Items(i.DropDownItems)));
        }

        /// <summary>Selects the node and clicks it with the button, as the tree does.</summary>
        static void Click(NTreeNode node, MouseButtons button)
        {
            // The tree's own Select is non-public, so it is called through reflection to make the
            // node the selected one.
            var tree = node.TreeView;
            typeof(NTreeViewEx).GetMethod("Select", Hidden, null, new[] { typeof(NTreeNode) }, null).Invoke(tree, new object[] { node });
            // The handler is called directly with the button and a zero position; the selection
            // made just before is what ties the click to the node.
            EventsTree.tree_MouseClick(tree, new MouseEventArgs(button, 1, 0, 0, 0));
        }

        /// <summary>Right-clicks the node: the items of the menu that opens, sub-menus included.</summary>
        static List<ToolStripMenuItem> Menu(NTreeNode node)
        {
            // The right click opens one of the context menus held in EventsTree's non-public
            // fields.
            Click(node, MouseButtons.Right);
            // Each NContextMenu keeps its strip in the private m_strip; the open one is the first
            // strip that is neither disposed nor hidden.
            var strip = typeof(EventsTree).GetFields(Hidden).Select(f => f.GetValue(null)).OfType<NContextMenu>()
                .Select(m => (ContextMenuStrip)typeof(NContextMenu).GetField("m_strip", Hidden).GetValue(m))
                .FirstOrDefault(s => s != null && !s.IsDisposed && s.Visible);
            // No open strip, e.g. for a node without a menu, yields an empty list rather than an
            // error.
            if (strip == null)
                return new List<ToolStripMenuItem>();
            // Closed before reading so the menu does not stay on screen; its items remain in the
            // collection.
            strip.Close();
            return Items(strip.Items).ToList();
        }

        static void Run(NTreeNode node, string command)
        {
            // Throws if the command is missing or appears twice across the menu and its sub-menus.
            Menu(node).Single(i => i.Text == command).PerformClick();
        }

        static T Add<T>(T element, string tree = null) where T : Element
        {
            // The DAL is disposed right after the save, so later reads open their own.
            using (var dal = new PlatformDAL<Element>())
                dal.AddAndSave(element);
            // A null tree keeps the element in the database only, so it reaches a tree only
            // through a menu such as the system folder loader.
            var treeview = tree == null ? null : Tree(tree);
            if (treeview != null)
                TreeUtil.AddTreeNode(element, ref treeview);
            return element;
        }

        static Function System(string name)
        {
            string guid = Guid.NewGuid().ToString();
            // A system is its own parent: its system name and guid are its own name and guid.
            return Add(new Function(name, guid, name, guid) { Type = "system", FunctionTypeType = "system" });
        }

        static Function Fn(string name, Function system, string tree = "function")
        {
            // The function hangs under the given system and goes into the function tree unless
            // told otherwise.
            return Add(new Function(name, Guid.NewGuid().ToString(), system.Name, system.ElementGuid) { FunctionTypeType = "function-mql" }, tree);
        }

        static Variable Var(string name, string value, Function system, string tree = "variable")
        {
            // The variable's value is what Find All References matches against an element name.
            return Add(new Variable(name, Guid.NewGuid().ToString(), system.Name, system.ElementGuid) { VarType = "variable", Value = value }, tree);
        }

        static Element Logic(string name, string left, string right, Function system)
        {
            // Never put into a tree by Add; the display infos below describe where the logic tree
            // would show it.
            var logic = new Element(name, Guid.NewGuid().ToString(), system.Name, system.ElementGuid) { Type = "logic" };
            // One entry under "System Logics" and one under the system's own name, both in the
            // logic tree.
            logic.DisplayInfoes.Add(new DisplayInfo { TreeviewName = "treeview-logic", TreeviewMenuPath = "System Logics", DisplayOrder = 1, IconIndexMedium = 5 });
            logic.DisplayInfoes.Add(new DisplayInfo { TreeviewName = "treeview-logic", TreeviewMenuPath = system.Name, DisplayOrder = 2, IconIndexMedium = 0 });
            // A single condition left > right, so an element name can be placed on either side.
            logic.Conditions.Add(new Condition { LeftOperand = left, Operator = ">", RightOperand = right, ConditionOrder = 1 });
            return Add(logic);
        }

        static T Row<T>(string guid) where T : Element, new()
        {
            // First row with the guid, or null; T chooses the DAL table, so Row<Element> and
            // Row<Function> can differ for the same guid.
            using (var dal = new PlatformDAL<T>())
                return dal.Table.FirstOrDefault(e => e.ElementGuid == guid);
        }

        /// <summary>A folder holding the given indicator files, set through Change Folder.</summary>
        static NTreeNode Indicators(params string[] files)
        {
            // Each call gets its own new folder, so files from another test never show up.
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "dalsafen-tests", Guid.NewGuid().ToString())).FullName;
            foreach (string file in files)
                File.WriteAllText(Path.Combine(dir, file), "");
            var folder = Node(Tree("function"), "Custom Indicators");
            // The option dialog holds a single cOptionBase, whose value is set to the new folder
            // before OK.
            App.AnswerNext(DialogResult.OK, d => All(d).OfType<cOptionBase>().Single().OptionValue = dir);
            Run(folder, "Change Folder");
            // Returns the Custom Indicators folder, whose children are the files just written.
            return folder;
        }

        [Fact]
        public void CustomIndicatorFolderIsChangedAndReloaded()
        {
            var folder = Node(Tree("function"), "Custom Indicators");
            // The value is changed in the dialog but then cancelled, so the stored option must
            // stay as it was.
            App.AnswerNext(DialogResult.Cancel, d => All(d).OfType<cOptionBase>().Single().OptionValue = "elsewhere");
            Run(folder, "Change Folder");
            Assert.Equal(m_indicators, new Options().GetValue("Custom Indicator"));

            folder = Indicators("Alpha.ex4", "Beta.ex4", "notes.txt");
            string dir = new Options().GetValue("Custom Indicator");
            // Only .ex4 files become nodes, named without the extension; notes.txt is ignored.
            Assert.Equal(new[] { "Alpha", "Beta" }, folder.Nodes.Cast<NTreeNode>().Select(n => n.Text).OrderBy(t => t));

            // Added after loading, so it appears only once the folder is reloaded.
            File.WriteAllText(Path.Combine(dir, "Gamma.ex4"), "");
            App.AnswerNext(DialogResult.Cancel);
            // Cancel at the reload prompt leaves the two existing nodes.
            Run(folder, "Reload Indicators");
            Assert.Equal(2, folder.Nodes.Count);
            App.AnswerNext(DialogResult.Yes);
            Run(folder, "Reload Indicators");
            Assert.Equal(3, folder.Nodes.Count);
            using (var dal = new PlatformDAL<Function>())
            {
                // Each indicator is stored as a Function under the system name "icustom", with a
                // "name" parameter holding its name.
                var rows = dal.Table.Where(f => f.SystemName == "icustom").ToList();
                Assert.Equal(new[] { "Alpha", "Beta", "Gamma" }, rows.Select(f => f.Name).OrderBy(n => n));
                Assert.All(rows, f => Assert.Equal(f.Name, f.Parameters.Single(p => p.Name == "name").Value));
            }
        }

        [Fact]
        public void UnconfiguredIndicatorIsConfiguredWithAUserListIntoTheOpenSystem()
        {
            var node = Indicators("Delta.ex4").Nodes.Cast<NTreeNode>().Single();
            // file-new asks for a name through form_NewSystem; the new system becomes the selected
            // one.
            App.AnswerNext(DialogResult.OK, d => ((form_NewSystem)d).Value = "Configured");
            App.Execute("file-new");
            string system = Globals.Active.SelectedSystem.ElementGuid;
            try
            {
                // Answering No to the left-click prompt must leave no copy of the indicator in the
                // open system.
                App.AnswerNext(DialogResult.No);
                Click(node, MouseButtons.Left);
                using (var dal = new PlatformDAL<Function>())
                    Assert.False(dal.Table.Any(f => f.SystemGuid == system && f.Name == "Delta"));

                // Yes to the prompt, then OK on the configure form. The callback renames the
                // "ci_add_parameter" input to "source", queues OK for the list dialog its button
                // opens, clicks that button and then Done.
                App.AnswerNext(DialogResult.Yes, d => App.AnswerNext(DialogResult.OK, form =>
                {
                    var parameter = All(form).OfType<cParameterCustomIndicator>().Single(p => p.ValueTextBox.Text == "ci_add_parameter");
                    parameter.ValueTextBox.Text = "source";
                    App.AnswerNext(DialogResult.OK, list =>
                    {
                        // The list dialog has one single-line box for the list name and one
                        // multi-line box for its values.
                        All(list).OfType<TextBox>().Single(t => !t.Multiline).Text = "Delta.source";
                        All(list).OfType<TextBox>().Single(t => t.Multiline).Lines = new[] { "open", "close" };
                    });
                    parameter.Button.PerformClick();
                    All(form).OfType<NOptionButton>().Single(b => b.Text == "Done").PerformClick();
                }));
                Click(node, MouseButtons.Left);

                using (var dal = new PlatformDAL<Function>())
                    Assert.Equal(1m, dal.Table.Single(f => f.SystemGuid == system && f.Name == "Delta").Configured);
                using (var dal = new ConfigDAL<Enumeration>())
                    Assert.Equal(new[] { "open", "close" }, dal.Table.Where(e => e.Name == "Delta.source").OrderBy(e => e.DisplayOrder).Select(e => e.Value));
            }
            finally
            {
                // Closing raises two prompts: Yes to the first, No to the one it opens; runs even
                // when an assertion failed.
                App.AnswerNext(DialogResult.Yes, d => App.AnswerNext(DialogResult.No));
                App.Execute("file-close");
            }
        }

        static cParameterCustomIndicator[] Inputs(Form form)
        {
            // Only the custom-indicator inputs of the single cFunctionConfigure on the form.
            return All(form).OfType<cFunctionConfigure>().Single().ParmControls.OfType<cParameterCustomIndicator>().ToArray();
        }

        static void Choose(cParameterCustomIndicator input, string type)
        {
            // CBType sits inside the type combo, so the combo is reached through its parent.
            var combo = (NComboBox)input.CBType.Parent;
            combo.SelectedIndex = combo.FindStringExact(type);
        }

        [Fact]
        public void CustomIndicatorInputsAreStoredShownAgainAndPassedByTheBuild()
        {
            var node = Indicators("RsiCross.ex4").Nodes.Cast<NTreeNode>().Single();
            App.AnswerNext(DialogResult.OK, d => ((form_NewSystem)d).Value = "tbSysAlpha");
            App.Execute("file-new");
            var tab = (talvaRel.Classes.Drawing.DrawingTab)Globals.Active.ActiveDocument;
            string system = Globals.Active.SelectedSystem.ElementGuid;
            try
            {
                // period is typed and gets its type's default value; source is added after it, locked and given a value
                App.AnswerNext(DialogResult.OK, form =>
                {
                    // The blank input is named "ci_add_parameter"; after Add, the next one appears
                    // as "Paramter1".
                    var period = Inputs(form).Single(p => p.PName == "ci_add_parameter");
                    period.ValueTextBox.Text = "period";
                    Choose(period, "Integer");
                    // Add is a LinkLabel, so its click is raised through SystemTests.Raise instead
                    // of a PerformClick.
                    SystemTests.Raise(All(period).OfType<LinkLabel>().Single(l => l.Text == "Add"), "OnClick", EventArgs.Empty);
                    var source = Inputs(form).Single(p => p.PName == "Paramter1");
                    source.ValueTextBox.Text = "source";
                    Choose(source, "Double");
                    // Locking the input is what lets it carry the value 0.5.
                    All(source).OfType<NRadioButton>().Single(r => r.Text == "Lock").Checked = true;
                    source.CBValue.Text = "0.5";
                    All(form).OfType<NOptionButton>().Single(b => b.Text == "Done").PerformClick();
                });
                Run(node, "Configure Custom Indicator");

                string copy;
                using (var dal = new PlatformDAL<Function>())
                {
                    var function = dal.Table.Single(f => f.SystemGuid == system && f.Name == "RsiCross");
                    copy = function.ElementGuid;
                    // Fixed symbol, timeframe and name come first, mode and shift last, with the
                    // typed inputs between them; period gets "0" though no value was typed.
                    Assert.Equal(new[] { "symbol:string=CHART", "timeframe:integer=CHART", "name:string=RsiCross", "period:int=0", "source:double=0.5", "mode:integer=0", "shift:integer=1" },
                        function.Parameters.OrderBy(p => p.DisplayOrder).Select(p => p.Name + ":" + p.DataType + "=" + p.Value));
                }

                // Draws the configured copy as a function-icustom node at (20, 60) on the open
                // tab.
                var drawn = talvaRel.Classes.Node.NodeFactory.Build("RsiCross", "function-icustom", "treeview", tab, new System.Drawing.PointF(20, 60), copy, Globals.Active.SelectedSystem.SystemGuid);
                string[] shown = null;
                // Cancel closes the form unchanged; only the shown inputs are recorded.
                App.AnswerNext(DialogResult.Cancel, form => shown = Inputs(form).Select(p => p.PName + ":" + p.PDataType + "=" + p.PValue).ToArray());
                talvaRel.Classes.Node.Configure.CfgElement(drawn);
                // Reconfiguring shows only period, source and mode, not symbol, timeframe, name or
                // shift.
                Assert.Equal(new[] { "period:int=0", "source:double=0.5", "mode:integer=0" }, shown);

                BuildTests.Chain(tab, drawn);
                talvaRel.Classes.Drawing.DrawingUtil.SaveAll();
                // The call lists the values in DisplayOrder: CHART, CHART, RsiCross, 0, 0.5, 0, 1.
                Assert.Contains("icustom(CHART,CHART,RsiCross,0,0.5,0,1);", BuildTests.RunBuild()[1]);
            }
            finally
            {
                App.AnswerNext(DialogResult.Yes, d => App.AnswerNext(DialogResult.No));
                App.Execute("file-close");
            }
        }

        [Fact]
        public void ImportIdfShowsTheChosenFile()
        {
            var node = Indicators("Epsilon.ex4").Nodes.Cast<NTreeNode>().Single();
            // The indicator node's menu has exactly these two items, in this order.
            Assert.Equal(new[] { "Configure Custom Indicator", "Import IDF" }, Menu(node).Select(i => i.Text));
            // Cancelling the file dialog must pass without any message.
            App.AnswerNext(DialogResult.Cancel);
            Run(node, "Import IDF");

            string idf = Path.Combine(new Options().GetValue("Custom Indicator"), "Epsilon.idf");
            File.WriteAllText(idf, "");
            string text = null;
            App.AnswerNext(DialogResult.OK, d =>
            {
                // The path is typed into the dialog's only editable combo box before its Open
                // button is clicked.
                All(d).OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = idf;
                // Queued inside the callback, since the message appears only after Open is
                // clicked.
                App.AnswerNext(DialogResult.OK, box => text = App.MessageText(box));
                All(d).OfType<Button>().Single(b => b.Text.Contains("Open")).PerformClick();
            });
            Run(node, "Import IDF");
            Assert.Equal("Load Idf " + idf, text);
        }

        [Fact]
        public void ExportShowsTheJsonWritesTheFileAndSavesTheEdits()
        {
            var function = Fn("fnExport", System("tbExport"));
            using (var dal = new PlatformDAL<Function>())
            {
                // Braces and brackets in the comment must survive the JSON round trip unchanged.
                dal.Table.First(f => f.ElementGuid == function.ElementGuid).Comment = "Help: {a} [b]";
                dal.SaveChanges();
            }
            string file = Path.Combine(Globals.Folder.Elements, "fnExport.json");
            App.AnswerNext(DialogResult.OK, d =>
            {
                // Text that is not complete JSON; the second OK answers the dialog that follows
                // it.
                All(d).OfType<TextBox>().Single().Text = "{ \"Version\": ";
                App.AnswerNext(DialogResult.OK);
            });
            Run(Node(Tree("function"), "fnExport"), "Export");
            // Even so, the row's Version is "1.0" and no file is written.
            Assert.Equal("1.0", Row<Function>(function.ElementGuid).Version);
            Assert.False(File.Exists(file));

            string shown = null;
            App.AnswerNext(DialogResult.OK, d =>
            {
                var box = All(d).OfType<TextBox>().Single();
                shown = box.Text;
                // The pattern has no spaces, so it matches only if the shown JSON is written
                // compactly.
                box.Text = box.Text.Replace("\"Version\":\"1.0\"", "\"Version\":\"2.0\"");
            });
            Run(Node(Tree("function"), "fnExport"), "Export");

            // The shown text names the file the export writes.
            Assert.Contains(file, shown);
            Assert.Equal("2.0", Row<Function>(function.ElementGuid).Version);
            Assert.Equal("Help: {a} [b]", Row<Function>(function.ElementGuid).Comment);
            Assert.Contains("\"Name\":\"fnExport\"", File.ReadAllText(file));
        }

        [Fact]
        public void FavoritesKeepACopyAcrossARestart()
        {
            var system = System("tbFavorite");
            Fn("fnFavorite", system);
            Var("vFavorite", "1", system);
            var gone = Fn("fnGone", system);
            using (var dal = new PlatformDAL<Element>())
            {
                // fnGone keeps its tree node but loses its database row before Add to Favorites.
                dal.Table.Remove(dal.Table.Single(e => e.ElementGuid == gone.ElementGuid));
                dal.SaveChanges();
            }

            foreach (var name in new[] { "fnFavorite", "vFavorite", "fnGone" })
                Run(Node(Tree(name.StartsWith("v") ? "variable" : "function"), name), "Add to Favorites");

            using (var dal = new PlatformDAL<Element>())
                Assert.Equal(new[] { "fnFavorite", "vFavorite" }, dal.Table.Where(e => e.SystemName == "Favorites" && e.Name.Contains("Favorite")).Select(e => e.Name).OrderBy(n => n));

            // a restart fills the trees from the database again
            foreach (var type in new[] { "function", "variable" })
            {
                var favorites = Node(Tree(type), "Favorites");
                // Emptied first, so any favorite found afterwards must come from the database.
                favorites.Nodes.Clear();
                // LoadTreeViews is non-public on the main window and refills the trees as a
                // restart would.
                typeof(talvaRel.Main.DalsafenIDE).GetMethod("LoadTreeViews", Hidden).Invoke(App.Main, null);
                Assert.Contains(favorites.Nodes.Cast<NTreeNode>(), n => n.Text.EndsWith("Favorite"));
            }
        }

        [Fact]
        public void DeleteAsksAndRemovesTheFunctionWithItsParametersAndDependencies()
        {
            var system = System("tbDelete");
            var function = new Function("fnDelete", Guid.NewGuid().ToString(), system.Name, system.ElementGuid);
            // Two parameters and one dependency, all saved with the function by Add.
            function.Parameters.Add(new Variable("period", Guid.NewGuid().ToString(), system.Name, system.ElementGuid) { VarType = "parameter" });
            function.Parameters.Add(new Variable("shift", Guid.NewGuid().ToString(), system.Name, system.ElementGuid) { VarType = "parameter" });
            function.Dependencies.Add(new Dependency { DependencyGuid = Guid.NewGuid().ToString(), Type = "function", Name = "dep" });
            string guid = Add(function, "function").ElementGuid;

            // A built-in function such as iMA offers no Delete.
            Assert.DoesNotContain(Menu(Node(Tree("function"), "iMA")), i => i.Text == "Delete");
            // No at the confirmation must keep the row.
            App.AnswerNext(DialogResult.No);
            Run(Node(Tree("function"), "fnDelete"), "Delete");
            Assert.NotNull(Row<Function>(guid));

            App.AnswerNext(DialogResult.Yes);
            Run(Node(Tree("function"), "fnDelete"), "Delete");
            // Yes removes the element row, its parameter variables, its dependencies and its tree
            // node.
            Assert.Null(Row<Element>(guid));
            using (var dal = new PlatformDAL<Variable>())
                Assert.False(dal.Table.Any(v => v.FunctionParameterGuid == guid));
            using (var dal = new PlatformDAL<Dependency>())
                Assert.False(dal.Table.Any(d => d.ElementGuid == guid));
            Assert.Null(Node(Tree("function"), "fnDelete"));
        }

        [Fact]
        public void FindAllReferencesListsTheVariablesAndLogicsNamingTheElement()
        {
            var system = System("tbReference");
            Fn("fnReference", system);
            Fn("fnAlone", system);
            // Not placed in a tree; the reference is found through its value.
            Var("vReference", "fnReference", system, null);
            // One logic names the function on the left of its condition and one on the right; both
            // must be listed.
            Logic("lLeft", "fnReference", "0", system);
            Logic("lRight", "1", "fnReference", system);

            string text = null;
            App.AnswerNext(DialogResult.OK, d => text = App.MessageText(d));
            Run(Node(Tree("function"), "fnReference"), "Find All References");
            Assert.Contains("Variable vReference => fnReference", text);
            Assert.Contains("Logic lLeft =>", text);
            Assert.Contains("Logic lRight =>", text);

            App.AnswerNext(DialogResult.OK, d => text = App.MessageText(d));
            Run(Node(Tree("function"), "fnAlone"), "Find All References");
            // A function with no references gets this exact message.
            Assert.Equal("fnAlone is not referenced.", text);
        }

        [Fact]
        public void SystemFolderLoadsTheElementsOfAnotherSystem()
        {
            var a = System("tbA");
            // Elements of these systems stay out of the trees until a system folder loads them.
            Fn("fnA1", a, null);
            Fn("fnA2", a, null);
            var b = System("tbB");
            Var("vB", "0", b, null);
            Logic("lB", "vB", "0", b);
            Var("vC", "0", System("tbC"), null);
            // Counts system elements so loading can be shown to create none.
            Func<int> systems = () => { using (var dal = new PlatformDAL<Element>()) return dal.Table.Count(e => e.Type == "system"); };
            int count = systems();

            var variables = Node(Tree("variable"), "System Variables");
            var offered = Menu(variables).Select(i => i.Text).ToList();
            // Only systems with variables are offered here; tbA has only functions.
            Assert.Contains("tbB", offered);
            Assert.Contains("tbC", offered);
            Assert.DoesNotContain("tbA", offered);
            Run(variables, "tbB");
            // Loading creates a "tbB" folder holding the system's one variable.
            Assert.Equal("vB", Node(Tree("variable"), "tbB").Nodes.Cast<NTreeNode>().Single().Text);
            // A system already loaded is no longer offered.
            Assert.DoesNotContain(Menu(variables), i => i.Text == "tbB");

            Run(Node(Tree("function"), "System Functions"), "tbA");
            Assert.Equal(new[] { "fnA1", "fnA2" }, Node(Tree("function"), "tbA").Nodes.Cast<NTreeNode>().Select(n => n.Text));
            Run(Node(Tree("logic"), "System Logics"), "tbB");
            Assert.Equal("lB", Node(Tree("logic"), "tbB").Nodes.Cast<NTreeNode>().Single().Text);
            // Loading folders must not have added any system rows.
            Assert.Equal(count, systems());
        }
    }
}
