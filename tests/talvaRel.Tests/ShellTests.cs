/*
 * Exercises the main window's shell through the commands and dialogs a user reaches: view toggles,
 * about, welcome page, toolbox search, output menu, exit, options, language and help. Commands run
 * through App.Execute, and every dialog they open is answered by an App.AnswerNext queued
 * beforehand. The constructor only checks that App.Main exists, so each test works on that one
 * main window. Tests that change options, culture, documents or panels put them back at the end or
 * in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using talvaRel.BLL;
using talvaRel.Events;
using talvaRel.Model;
using talvaRel.UX.Controls;
using Xunit;

namespace talvaRel.Tests
{
    public class ShellTests
    {
        /// <summary>
        /// Fails the test at once if the main window is missing.
        /// </summary>
        public ShellTests()
        {
            Assert.NotNull(App.Main);
        }

        private static IEnumerable<Control> All(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        /// <summary>Raises a control's protected On* handler, as the user's mouse does.</summary>
        private static void Raise(Control control, string handler, MouseEventArgs e)
        {
            // The handler is looked up on the control's runtime type by name, with a single
            // MouseEventArgs parameter.
            control.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(MouseEventArgs) }, null).Invoke(control, new object[] { e });
        }

        private static void Click(Control tree, int y)
        {
            // Mouse down at x 40 and the given y is raised first, then the tree's click handler is
            // called with the same event.
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, 40, y, 0);
            Raise(tree, "OnMouseDown", e);
            EventsTree.tree_MouseClick(tree, e);
        }

        [Fact]
        public void ViewMenuHidesAndShowsEachPanelAgain()
        {
            // Each view command toggles its panel: the first run flips it and the second restores
            // it.
            var panels = new Dictionary<string, Control> { { "view-output", Globals.Forms.PanelOutputOutput },
                { "view-properties", Globals.Forms.PanelProperties }, { "view-toolbox", Globals.Forms.PanelToolBox } };
            foreach (var view in panels)
            {
                bool before = view.Value.Visible;
                App.Execute(view.Key);
                Assert.NotEqual(before, view.Value.Visible);
                App.Execute(view.Key);
                Assert.Equal(before, view.Value.Visible);
                // The third run leaves each panel opposite to where it began.
                App.Execute(view.Key);
            }
            // The task list panel is not among the toggled ones and stays visible.
            Assert.True(Globals.Forms.PanelOutputTaskList.Visible);
            Globals.Forms.PinWindows(true);
        }

        [Fact]
        public void AboutNamesTheProductAndItsVersion()
        {
            string text = null;
            // MessageText reads the about dialog's text, which must start with the product name
            // and end with the assembly version.
            App.AnswerNext(DialogResult.OK, d => text = App.MessageText(d));
            App.Execute("help-about");
            Assert.StartsWith(Globals.Text.ProductAndFolderName, text);
            Assert.EndsWith(typeof(talvaRel.Main.DalsafenIDE).Assembly.GetName().Version.ToString(), text);
        }

        [Fact]
        public void ViewWelcomeReopensTheClosedPageAndFocusesAnOpenOne()
        {
            var documents = Globals.Active.DocumentManager;
            // closing asks whether to close, then whether to save
            App.AnswerNext(DialogResult.Yes, d => App.AnswerNext(DialogResult.No));
            // Removing the welcome page goes through the closing handler, which asks the two
            // questions queued above.
            documents.RemoveDocument(documents.Documents.OfType<WelcomeDocument>().Single());
            Assert.Empty(documents.Documents.OfType<WelcomeDocument>());

            App.Execute("view-welcome");
            NUIDocument other = new NUIDocument("other", -1);
            documents.AddDocument(other);
            // With another document present, a second view-welcome adds no second page and makes
            // the welcome page active.
            App.Execute("view-welcome");
            Assert.IsType<WelcomeDocument>(Assert.Single(documents.Documents.Where(d => d != other)));
            Assert.IsType<WelcomeDocument>(documents.ActiveDocument);

            // The closing handler is detached while other is removed, so no question is asked, and
            // it is attached again afterwards.
            documents.DocumentClosing -= EventsDrawing.DocumentManager_DocumentClosing;
            documents.RemoveDocument(other);
            documents.DocumentClosing += EventsDrawing.DocumentManager_DocumentClosing;
        }

        [Fact]
        public void TheReopenedWelcomePageListsTheRecentSystemsAndOpensOne()
        {
            var documents = Globals.Active.DocumentManager;
            // Closes the system, answering Yes to closing and No to saving.
            Action close = () => { App.AnswerNext(DialogResult.Yes, d => App.AnswerNext(DialogResult.No)); talvaRel.Classes.Utilities.CloseSystem(); };
            // The system is loaded and closed once so it is listed among the recent systems.
            talvaRel.Classes.Utilities.LoadSystem("welcomesys", null);
            string guid = Globals.Active.SelectedSystem.ElementGuid;
            close();
            try
            {
                App.Execute("view-welcome");
                App.AnswerNext(DialogResult.Yes, d => App.AnswerNext(DialogResult.No));
                // The page is removed and shown again so the icons read come from a rebuilt page.
                documents.RemoveDocument(documents.Documents.OfType<WelcomeDocument>().Single());
                App.Execute("view-welcome");
                // Parent != null keeps only icons placed on the page.
                var icon = All(Globals.Forms.Welcome).OfType<cWelcomeIcon>().Single(i => i.IconType.ElementGuid == guid && i.Parent != null);
                // A click on the icon's label opens the system it stands for.
                Raise(icon.m_label, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                Assert.Equal(guid, Globals.Active.SelectedSystem.ElementGuid);
                close();

                // a page made without reset lists them too
                var second = new cWelcome(documents, false);
                Assert.Contains(All(second).OfType<cWelcomeIcon>(), i => i.IconType.ElementGuid == guid && i.Parent != null);
                App.AnswerNext(DialogResult.Yes, d => App.AnswerNext(DialogResult.No));
                // The second page is found among the documents by its Client.
                documents.RemoveDocument(documents.Documents.OfType<WelcomeDocument>().Single(d => d.Client == second));
            }
            finally { Utils.DeleteSystem(guid); }
        }

        [Fact]
        public void ToolboxSearchFiltersTheTreeAndAClickedElementFillsThePropertyGrid()
        {
            var tree = FormFactory.ToolBoxTreeviews.Single(t => (string)t.Tag == "toolbox-function");
            var nodes = StartTests.AllNodes(tree.Nodes.Cast<NTreeNode>()).ToList();
            TextBox search = All(FormFactory.ToolBoxBands.Single(b => (string)b.Tag == "toolbox-function")).OfType<TextBox>().Single();

            // The search "order" leaves OrderSend and the Trading node visible and hides iMA.
            search.Text = "order";
            Assert.True(nodes.Single(n => n.Text == "OrderSend").Visible);
            Assert.True(nodes.Single(n => n.Text == "Trading").Visible);
            Assert.False(nodes.Single(n => n.Text == "iMA").Visible);
            search.Text = "no such element";
            Assert.DoesNotContain(nodes, n => n.Visible);
            // Clearing the search shows every node again.
            search.Text = "";
            Assert.All(nodes, n => Assert.True(n.Visible));

            NTreeNode ima = nodes.Single(n => n.Text == "iMA");
            ((NTreeNode)ima.Parent).Expand();
            // A click at y 0 comes first, then one 2 units inside iMA's bounds, once its parent is
            // expanded so it has a place in the view.
            Click(tree, 0);
            Click(tree, ima.ViewBounds.Y + 2);
            Assert.Equal("iMA", Assert.IsAssignableFrom<Element>(Globals.Forms.PPropertyGrid.Grid.SelectedObject).Name);
        }

        [Fact]
        public void OutputMenuCopiesSavesAndClearsAndAnErrorRowShowsItsText()
        {
            RichTextBox output = Globals.Forms.OutputOutputTextBox;
            // Menu items are found by their string Tag.
            Func<string, MenuItem> item = tag => output.ContextMenu.MenuItems.Cast<MenuItem>().Single(m => (string)m.Tag == tag);
            Globals.Message.Log(Globals.MessageType.BuildWarning, "Condition not configured correctly", "logic1");
            Globals.Message.Log(Globals.MessageType.BuildError, "Compiler value not defined", "compile");

            // Copy with an empty selection, then with the eight characters of "Compiler"; the
            // clipboard ends holding "Compiler".
            output.Select(0, 0);
            item("copy").PerformClick();
            output.Select(output.Text.IndexOf("Compiler"), 8);
            item("copy").PerformClick();
            Assert.Equal("Compiler", Clipboard.GetText());

            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".log");
            // Cancelling the save dialog writes no file.
            App.AnswerNext(DialogResult.Cancel);
            item("file").PerformClick();
            Assert.False(File.Exists(file));
            App.AnswerNext(DialogResult.OK, d =>
            {
                // The file name box is the plain ComboBox in DropDown style, and the Save button's
                // text is compared with its & mnemonic removed.
                All(d).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                All(d).OfType<Button>().Single(b => b.Text.Replace("&", "") == "Save").PerformClick();
            });
            item("file").PerformClick();
            Assert.Contains("Condition not configured correctly", File.ReadAllLines(file));

            ListView errors = Globals.Forms.TaskListListView;
            // rows are chosen in the shown list
            Globals.Forms.PanelOutputTaskList.Display();
            // DoEvents lets the shown panel process pending messages before a row is selected.
            Application.DoEvents();
            errors.Items.Cast<ListViewItem>().Single(i => i.Text == "Compiler value not defined").Selected = true;
            string shown = null;
            // Gathers the Markup field of each control by reflection; controls without one add
            // nothing.
            App.AnswerNext(DialogResult.OK, d => shown = string.Concat(All(d).Select(c => c.GetType().GetField("Markup")?.GetValue(c))));
            Raise(errors, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
            Assert.Contains("Compiler value not defined", shown);

            // Clearing empties both the output text and the task list.
            item("clear").PerformClick();
            Assert.Equal("", output.Text);
            Assert.Empty(errors.Items);
            Globals.Forms.PinWindows(true);
        }

        [Fact]
        public void ExitAndClosingTheWindowAskFirstAndNoKeepsTheProgramOpen()
        {
            // No to the exit question keeps the program running. Closing the main window asks the
            // same question, and No cancels the close.
            App.AnswerNext(DialogResult.No);
            App.Execute("file-exit");
            App.AnswerNext(DialogResult.No);
            App.Main.Close();
            Assert.False(App.Main.IsDisposed);
            Assert.True(App.Main.Visible);
        }

        [Fact]
        public void OptionsSavesWhatChangedAndClosingATabFollowsIt()
        {
            Options options = new Options();
            Func<Form, string, cOptionBase> editor = (d, name) => All(d).OfType<cOptionBase>().Single(c => c.OptionName == name);
            string[] tabs = null;
            try
            {
                // Cancel discards the edited value, so the stored option stays "true".
                App.AnswerNext(DialogResult.Cancel, d => editor(d, "AskBeforeClosingTab").OptionValue = "false");
                App.Execute("button-configure");
                Assert.Equal("true", options.GetValue("AskBeforeClosingTab"));

                App.AnswerNext(DialogResult.OK, d =>
                {
                    tabs = All(d).OfType<TabPage>().Select(p => p.Text).ToArray();
                    editor(d, "AskBeforeClosingTab").OptionValue = "false";
                    editor(d, "AskToSaveBeforeClosing").OptionValue = "false";
                });
                App.Execute("button-configure");
                // The options dialog has three tabs, in this order.
                Assert.Equal(new[] { "Tools", "Editor", "Expert Advisor" }, tabs);
                Assert.Equal("false", options.GetValue("AskBeforeClosingTab"));

                // the tab now closes without a question
                NUIDocument other = new NUIDocument("other", -1);
                // With AskBeforeClosingTab false, the tab is removed without any queued answer.
                Globals.Active.DocumentManager.AddDocument(other);
                Globals.Active.DocumentManager.RemoveDocument(other);
                Assert.DoesNotContain(other, Globals.Active.DocumentManager.Documents);
            }
            finally
            {
                // Both options are written back to "true" even when an assertion fails.
                options.SetValue("AskBeforeClosingTab", "true");
                options.SetValue("AskToSaveBeforeClosing", "true");
            }
        }

        [Fact]
        public void LanguageButtonSwitchesTheCultureItsFlagAndTheTexts()
        {
            // Command context 110 is the language button.
            var button = (CommandContext)Globals.Forms.CommandBarsManager.Contexts.ContextFromID(110);
            try
            {
                App.AnswerNext(DialogResult.Cancel);
                App.Execute("button-language");
                Assert.Equal("en", Globals.Active.Culture);

                App.AnswerNext(DialogResult.OK, d =>
                {
                    All(d).OfType<ListView>().Single().Items.Cast<ListViewItem>().Single(i => i.Text == "Deutsch").Selected = true;
                    // The restart notice that follows choosing a language is queued from inside
                    // the first answer.
                    App.AnswerNext(DialogResult.OK);    // the restart notice
                });
                App.Execute("button-language");
                Assert.Equal("de", Globals.Active.Culture);
                Assert.Equal("Deutsch", button.Properties.Text);
                // Image index 1 is the German flag, 0 the English one.
                Assert.Equal(1, button.Properties.ImageIndex);
                Assert.Equal("Ausgabe", Globals.Text._T("Output"));
                // Every stored option now carries the language "de".
                Assert.All(new Options().GetAll(), o => Assert.Equal("de", o.Lang));
            }
            finally
            {
                // The culture, button text and flag are reset to English for later tests.
                Globals.Active.Culture = "en";
                button.Properties.Text = "English";
                button.Properties.ImageIndex = 0;
                button.UpdateText();
            }
        }

        [Fact]
        public void HelpMenuSaysWhenNoHelpFileIsInstalled()
        {
            Globals.Message.Clear();
            App.Execute("help-contents");
            // With no help file, help-contents writes a line naming the help folder to the output
            // box.
            Assert.Contains("No help file is installed in " + Globals.Folder.Help, Globals.Forms.OutputOutputTextBox.Lines);
        }
    }
}
