/*
 * Exercises the system commands of the shared main window end to end, running them through
 * App.Execute and checking results both in the window and in database rows read straight through
 * PlatformDAL. Each dialog is answered by App.AnswerNext armed just before its command, since the
 * command does not return while its modal dialog is up. An answer that no dialog takes stays armed
 * and would meet a later dialog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using talvaRel.BLL;
using talvaRel.BLL.Engines;
using talvaRel.Classes;
using talvaRel.Classes.Drawing;
using talvaRel.Model;
using talvaRel.UX.Controls;
using talvaRel.UX.Forms;
using Xunit;

namespace talvaRel.Tests
{
    public class SystemTests
    {
        /// <summary>New system named name (File > New), its drawing tab active.</summary>
        internal static DrawingTab New(string name)
        {
            var main = App.Main;
            App.AnswerNext(DialogResult.OK, d => ((form_NewSystem)d).Value = name);
            App.Execute("file-new");
            return (DrawingTab)Globals.Active.ActiveDocument;
        }

        /// <summary>Closes the open system: Yes to closing, save as answered.</summary>
        internal static void Close(bool save = false)
        {
            if (Globals.Active.SelectedSystem == null)
                return;
            // The fill runs while the close question is still open and arms the second answer,
            // which then meets the save question that follows.
            App.AnswerNext(DialogResult.Yes, d => App.AnswerNext(save ? DialogResult.Yes : DialogResult.No));
            App.Execute("file-close");
        }

        /// <summary>
        /// Reads the Function row straight from the database with a context of its own, so it sees
        /// what was stored rather than the window's state. It gives null when no row has that
        /// element guid.
        /// </summary>
        internal static Function Row(string guid)
        {
            using (var dal = new PlatformDAL<Function>())
                return dal.Table.FirstOrDefault(f => f.ElementGuid == guid);
        }

        internal static IEnumerable<Control> All(Control c)
        {
            return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
        }

        internal static void Raise(Control c, string method, EventArgs e)
        {
            // GetMethod finds Control's protected On* method, and Invoke dispatches virtually, so
            // a subclass's override handles the event. An exception from the handler arrives
            // wrapped in a TargetInvocationException.
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { e });
        }

        static List<cWelcomeIcon> Recent()
        {
            // Gives the welcome page's icons for systems of type "MT EA" that are still placed in
            // a layout, ordered by their table row. The cast throws if an icon's parent is not a
            // TableLayoutPanel.
            return All(Globals.Forms.Welcome).OfType<cWelcomeIcon>().Where(i => i.IconType.SystemType == "MT EA" && i.Parent != null)
                .OrderBy(i => ((TableLayoutPanel)i.Parent).GetRow(i)).ToList();
        }

        /// <summary>
        /// An empty name given to button-new creates no system. file-new then proposes a name
        /// beginning with "system", which becomes the tab title and is stored as a row of type
        /// system; its default drawing holds start and end1 joined by one link.
        /// </summary>
        [Fact]
        public void NewProposesANameAndOpensTheDefaultDrawing()
        {
            var main = App.Main;
            App.AnswerNext(DialogResult.OK, d => ((form_NewSystem)d).Value = "");
            App.Execute("button-new");
            Assert.Null(Globals.Active.SelectedSystem);

            string proposed = null;
            App.AnswerNext(DialogResult.OK, d => proposed = ((form_NewSystem)d).Value);
            App.Execute("file-new");
            try
            {
                var tab = (DrawingTab)Globals.Active.ActiveDocument;
                Assert.StartsWith("system", proposed);
                Assert.Equal(proposed, tab.Text);
                Assert.Equal("system", Row(Globals.Active.SelectedSystem.ElementGuid).Type);
                Assert.Equal(new[] { "start", "end1" }, tab.Diagram.Nodes.OfType<MindFusion.Diagramming.TableNode>().Select(n => n.Caption));
                Assert.Single(tab.Diagram.Links);
                Assert.Equal(Nevron.UI.WinForm.Docking.DockState.Docked, Globals.Forms.PanelToolBox.DockState);
            }
            finally { Close(); }
        }

        /// <summary>
        /// Saves a system whose last table node is renamed "finish". Open answered Cancel opens
        /// nothing, while Open with the "Opened" list row selected reopens the same guid with the
        /// renamed node.
        /// </summary>
        [Fact]
        public void OpenListsTheSavedSystemsAndOpensTheChosenOne()
        {
            var tab = New("Opened");
            string guid = Globals.Active.SelectedSystem.ElementGuid;
            tab.Diagram.Nodes.OfType<MindFusion.Diagramming.TableNode>().Last().Caption = "finish";
            Close(true);

            App.AnswerNext(DialogResult.Cancel);
            App.Execute("file-open");
            Assert.Null(Globals.Active.SelectedSystem);

            App.AnswerNext(DialogResult.OK, d => All(d).OfType<ListView>().Single().Items.Cast<ListViewItem>().Single(i => i.Text == "Opened").Selected = true);
            App.Execute("file-open");
            try
            {
                Assert.Equal(guid, Globals.Active.SelectedSystem.ElementGuid);
                Assert.Contains(((DrawingTab)Globals.Active.ActiveDocument).Diagram.Nodes.OfType<MindFusion.Diagramming.TableNode>(), n => n.Caption == "finish");
            }
            finally { Close(); }
        }

        [Fact]
        public void SaveWritesTheDrawingAndSaysSo()
        {
            var tab = New("Saved");
            try
            {
                tab.Diagram.Nodes[0].Bounds = new System.Drawing.RectangleF(60, 70, 30, 17);
                App.Execute("file-save");

                Assert.Equal("Saved Saved", Globals.Forms.StatusBarPanelLeft.Text);
                // The stored bytes are decoded as ASCII, loaded into a fresh Diagram and
                // serialised again, so both sides pass through the same serialiser before they are
                // compared.
                var stored = new MindFusion.Diagramming.Diagram();
                stored.LoadFromString(System.Text.Encoding.ASCII.GetString(Row(Globals.Active.SelectedSystem.ElementGuid).DrawingXml));
                Assert.Equal(tab.Diagram.SaveToString(), stored.SaveToString());
            }
            finally { Close(); }
        }

        /// <summary>
        /// The stored bytes are kept from before the node moves. No to closing keeps the system;
        /// Close All answered Yes then No closes it, leaves only the welcome document and leaves
        /// the stored drawing unchanged.
        /// </summary>
        [Fact]
        public void CloseKeepsTheSystemWhenRefusedAndSavesOnlyWhenAsked()
        {
            var tab = New("Closed");
            string guid = Globals.Active.SelectedSystem.ElementGuid;
            byte[] saved = Row(guid).DrawingXml;
            tab.Diagram.Nodes[0].Bounds = new System.Drawing.RectangleF(90, 90, 30, 17);

            App.AnswerNext(DialogResult.No);
            App.Execute("file-close");
            Assert.Equal(guid, Globals.Active.SelectedSystem.ElementGuid);

            App.AnswerNext(DialogResult.Yes, d => App.AnswerNext(DialogResult.No));
            App.Execute("button-close-all");
            Assert.Null(Globals.Active.SelectedSystem);
            Assert.Equal(new[] { "welcome" }, Globals.Active.DocumentManager.Documents.Cast<NUIDocument>().Select(d => d.Tag.ToString()));
            Assert.Equal(saved, Row(guid).DrawingXml);
        }

        /// <summary>
        /// The closed system's row exists without a save, as the No branch asserts, and
        /// RefreshIcons makes its icon appear. A right-click on the icon's label answered No keeps
        /// the row; answered Yes, it removes the row, every Element row with that SystemGuid, and
        /// the icon.
        /// </summary>
        [Fact]
        public void DeleteFromTheWelcomePageAsksAndRemovesTheRowsAndTheIcon()
        {
            New("Deleted");
            string guid = Globals.Active.SelectedSystem.ElementGuid;
            Close();
            Globals.Forms.Welcome.RefreshIcons();
            var icon = Recent().Single(i => i.IconType.ElementGuid == guid);

            App.AnswerNext(DialogResult.No);
            Raise(icon.m_label, "OnMouseClick", new MouseEventArgs(MouseButtons.Right, 1, 1, 1, 0));
            Assert.NotNull(Row(guid));

            App.AnswerNext(DialogResult.Yes);
            Raise(icon.m_label, "OnMouseClick", new MouseEventArgs(MouseButtons.Right, 1, 1, 1, 0));
            Assert.Null(Row(guid));
            using (var dal = new PlatformDAL<Element>())
                Assert.False(dal.Table.Any(e => e.SystemGuid == guid));
            Assert.DoesNotContain(Recent(), i => i.IconType.ElementGuid == guid);
        }

        /// <summary>
        /// Serialises a new function of the closed system into imported.json, plus a copy under
        /// another guid in upper.JSON, and drops both on the welcome page's private drop area. The
        /// system opens and the first file's row is stored under the system's guid, while the .JSON
        /// file's guid gets no row.
        /// </summary>
        [Fact]
        public void ADroppedJsonFunctionIsStoredAndItsSystemOpened()
        {
            New("Importer");
            dtoFunction system = Globals.Active.SelectedSystem;
            Close();
            string guid = Guid.NewGuid().ToString();
            var function = new dtoFunction(guid, system.Name) { Name = "imported", SystemGuid = system.SystemGuid };
            string dir = Path.Combine(Path.GetTempPath(), guid);
            Directory.CreateDirectory(dir);
            string[] files = { Path.Combine(dir, "imported.json"), Path.Combine(dir, "upper.JSON") };
            string json = new JsonEngine<dtoFunction>(function).Json, other = Guid.NewGuid().ToString();
            File.WriteAllText(files[0], json);
            File.WriteAllText(files[1], json.Replace(guid, other));

            var area = (Control)typeof(cWelcome).GetField("m_gDropArea", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Globals.Forms.Welcome);
            Raise(area, "OnDragDrop", new DragEventArgs(new DataObject(DataFormats.FileDrop, files), 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move));
            try
            {
                Assert.Equal(system.ElementGuid, Globals.Active.SelectedSystem.ElementGuid);
                Assert.Equal(system.SystemGuid, Row(guid).SystemGuid);
                Assert.Null(Row(other));
            }
            finally { Close(); }
        }

        /// <summary>
        /// Five system rows stamped 1 to 5 days ahead are newer than any other system. The page
        /// lists four of them newest first, leaving recent0 out, and recent4's stamp still falls on
        /// day 5, so listing does not rewrite it.
        /// </summary>
        [Fact]
        public void TheWelcomePageListsTheFourNewestSystemsWithoutTouchingThem()
        {
            var main = App.Main;
            var guids = Enumerable.Range(1, 5).Select(i => Guid.NewGuid().ToString()).ToList();
            using (var dal = new PlatformDAL<Function>())
            {
                for (int i = 0; i < 5; i++)
                    dal.Table.Add(new Function("recent" + i, guids[i], "recent" + i, guids[i]) { Type = "system", TimeStamp = DateTime.Now.AddDays(i + 1).ToString() });
                dal.SaveChanges();
            }
            try
            {
                Globals.Forms.Welcome.RefreshIcons();
                Assert.Equal(new[] { "recent4", "recent3", "recent2", "recent1" }, Recent().Select(i => i.IconType.Name));
                Assert.Equal(DateTime.Now.AddDays(5).Date, DateTime.Parse(Row(guids[4]).TimeStamp).Date);
            }
            finally
            {
                guids.ForEach(Utils.DeleteSystem);
                Globals.Forms.Welcome.RefreshIcons();
            }
        }

        /// <summary>
        /// Puts an executable xdg-open shell script, which writes its first argument to a file, at
        /// the front of the ":"-separated PATH. It then clicks the first how-to label and polls up
        /// to 50 times at 100 ms (5 seconds) for that file before comparing its content with the
        /// label's link.
        /// </summary>
        [Fact]
        public void AHowToLabelOpensItsLinkInTheBrowser()
        {
            var main = App.Main;
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()), opened = Path.Combine(dir, "opened");
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "xdg-open"), "#!/bin/sh\necho \"$1\" > " + opened + "\n");
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(dir, "xdg-open")).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", dir + ":" + path);
            try
            {
                var label = All(Globals.Forms.Welcome).OfType<NRichTextLabel>().First(l => l.Tag is dtoHowTo);
                Raise(label, "OnClick", EventArgs.Empty);
                for (int i = 0; i < 50 && !File.Exists(opened); i++)
                    System.Threading.Thread.Sleep(100);
                Assert.Equal(((dtoHowTo)label.Tag).Link, File.ReadAllText(opened).Trim());
            }
            finally { Environment.SetEnvironmentVariable("PATH", path); }
        }
    }
}
