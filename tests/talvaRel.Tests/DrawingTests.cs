/*
 * Drives the drawing tabs of the shared main window as a user would. Helpers turn document points
 * into client pixels and feed synthetic mouse and key events to the diagram view, the toolbox pane
 * and its trees through their protected On* methods. The tests then check nodes, links, open tabs
 * or stored rows. Each test opens its own system with New and ends with Close in a finally block,
 * so the next test starts with no system open.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MindFusion.Diagramming;
using MindFusion.Diagramming.WinForms;
using Nevron.UI.WinForm.Controls;
using talvaRel.BLL;
using talvaRel.Classes;
using talvaRel.Classes.Drawing;
using talvaRel.Events;
using talvaRel.UX.Forms;
using Xunit;
using static talvaRel.Tests.SystemTests;

namespace talvaRel.Tests
{
    public class DrawingTests
    {
        /// <summary>
        /// Maps a document point to client pixels by sampling ClientToDoc at pixels (0,0) and
        /// (1000,1000) and interpolating linearly between them, so it follows any zoom or scroll as
        /// long as each axis maps linearly. Example: if those pixels map to (10,5) and (260,255),
        /// doc (20,30) gives ((20-10)*1000/250, (30-5)*1000/250) = (40,100).
        /// </summary>
        static Point Client(DiagramView v, PointF doc)
        {
            PointF a = v.ClientToDoc(Point.Empty), b = v.ClientToDoc(new Point(1000, 1000));
            return new Point((int)Math.Round((doc.X - a.X) * 1000 / (b.X - a.X)), (int)Math.Round((doc.Y - a.Y) * 1000 / (b.Y - a.Y)));
        }

        static void Mouse(DiagramView v, string method, PointF doc, int clicks = 1)
        {
            Point p = Client(v, doc);
            Raise(v, method, new MouseEventArgs(MouseButtons.Left, clicks, p.X, p.Y, 0));
        }

        static void Click(DiagramView v, PointF doc)
        {
            Mouse(v, "OnMouseDown", doc);
            Mouse(v, "OnMouseUp", doc);
        }

        /// <summary>
        /// Presses at from, moves in four equal steps whose last one lands on to, then releases
        /// there. From (0,0) to (40,20) the moves go to (10,5), (20,10), (30,15) and (40,20).
        /// </summary>
        static void Drag(DiagramView v, PointF from, PointF to)
        {
            Mouse(v, "OnMouseDown", from);
            for (int i = 1; i <= 4; i++)
                Mouse(v, "OnMouseMove", new PointF(from.X + (to.X - from.X) * i / 4, from.Y + (to.Y - from.Y) * i / 4));
            Mouse(v, "OnMouseUp", to);
        }

        static PointF Center(DiagramNode n)
        {
            return new PointF(n.Bounds.X + n.Bounds.Width / 2, n.Bounds.Y + n.Bounds.Height / 2);
        }

        /// <summary>The anchor of a row at its left (incoming) or right (outgoing) column.</summary>
        static PointF Anchor(TableNode n, int row, bool outgoing)
        {
            // The x lies 5% of the width inside the chosen edge, and the y is top + 5 + 6*row + 3.
            // So row 1 of a node at Y=200 is aimed at y=214, and a node at X=20 that is 40 wide
            // has its outgoing anchor at x=58.
            return new PointF(outgoing ? n.Bounds.Right - n.Bounds.Width * 0.05f : n.Bounds.X + n.Bounds.Width * 0.05f, n.Bounds.Y + 5 + 6 * row + 3);
        }

        /// <summary>
        /// Selects a toolbox band by clicking the navigation pane itself. The click goes (count -
        /// i) steps of 28 pixels above the pane's bottom, plus 5 pixels: with 3 bands, a 400-pixel
        /// pane and i=1, it lands at y=349.
        /// </summary>
        static void Band(string tag)
        {
            var pane = Globals.Forms.ToolBoxNavigationPane;
            var bands = pane.Controls.OfType<NNavigationPaneBand>().ToList();
            int i = bands.FindIndex(b => (string)b.Tag == tag);
            Raise(pane, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, pane.Height - (bands.Count - i) * 28 + 5, 0));
        }

        /// <summary>Drops what the toolbox offers with the mouse at doc.</summary>
        static void Drop(DiagramView v, PointF doc)
        {
            // The event carries no data and the position 0,0, so the drop point reaches the
            // handler only through the real cursor, moved here to the matching screen point. What
            // gets dropped comes from the toolbox state set beforehand.
            Cursor.Position = v.PointToScreen(Client(v, doc));
            EventsDiagram.Diagramview_DragDrop(v, new DragEventArgs(null, 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move));
        }

        /// <summary>
        /// Chooses the gallery item whose label tag is "toolbox-new-" + type (Single throws if
        /// there is none or more than one) and drops it at doc. The diagram's last TableNode is
        /// taken to be the one just made.
        /// </summary>
        static TableNode Gallery(DrawingTab tab, string type, PointF doc)
        {
            Band("toolbox-new");
            Globals.Forms.SelectedNewItem = Globals.Forms.NewGalleryPanel.Items.Cast<NGalleryItem>().Single(i => (string)i.Label.Tag == "toolbox-new-" + type);
            Drop(tab.Diagram.DiagramView, doc);
            return (TableNode)tab.Diagram.Nodes.Last(n => n is TableNode);
        }

        static TableNode Named(DrawingTab tab, string caption)
        {
            return tab.Diagram.Nodes.OfType<TableNode>().Single(n => n.Caption == caption);
        }

        /// <summary>
        /// Lists each link as "origin&gt;destination" by caption, sorted so tests compare sets
        /// without depending on creation order. A link whose end is not a TableNode makes the cast
        /// throw.
        /// </summary>
        static string[] Links(DrawingTab tab)
        {
            return tab.Diagram.Links.Select(l => ((TableNode)l.Origin).Caption + ">" + ((TableNode)l.Destination).Caption).OrderBy(s => s).ToArray();
        }

        static string Guid(DiagramNode n)
        {
            return ((TagType)n.Tag).ElementGuid;
        }

        /// <summary>
        /// Dropping the iMA tree node just below the bend of the default start&gt;end1 link places
        /// it at the release point and splits that link in two. Dropping a node whose Name starts
        /// with "menu_" adds no second iMA. With AutoDrawLinks off, another iMA is added but no
        /// link changes. The option is written back in finally so later tests see it unchanged.
        /// </summary>
        [Fact]
        public void ATreeElementDropsWhereReleasedAndSplicesTheLinkUnderIt()
        {
            var tab = New("Tree drop");
            var v = tab.Diagram.DiagramView;
            string autoDraw = new Options().GetValue("AutoDrawLinks");
            try
            {
                Band("toolbox-function");
                var tree = FormFactory.ToolBoxTreeviews.Single(t => t.Tag.ToString() == "toolbox-function");
                var nodes = StartTests.AllNodes(tree.Nodes.Cast<NTreeNode>()).ToList();
                PointF corner = tab.Diagram.Links[0].ControlPoints[1];
                PointF at = new PointF((int)corner.X - 4, (int)corner.Y + 20);

                Select(tree, nodes.First(n => n.Text == "iMA"));
                Drop(v, at);
                Assert.Equal(at, Named(tab, "iMA").Bounds.Location);
                Assert.Equal(new[] { "iMA>end1", "start>iMA" }, Links(tab));

                Select(tree, nodes.First(n => n.Name != null && n.Name.StartsWith("menu_")));
                Drop(v, new PointF(at.X, at.Y + 60));
                Assert.Single(tab.Diagram.Nodes.OfType<TableNode>(), n => n.Caption == "iMA");

                new Options().SetValue("AutoDrawLinks", "false");
                Select(tree, nodes.First(n => n.Text == "iMA"));
                Drop(v, new PointF(at.X, at.Y - 15));
                Assert.Equal(2, tab.Diagram.Nodes.OfType<TableNode>().Count(n => n.Caption == "iMA"));
                Assert.Equal(new[] { "iMA>end1", "start>iMA" }, Links(tab));
            }
            finally
            {
                new Options().SetValue("AutoDrawLinks", autoDraw);
                Close();
            }
        }

        /// <summary>
        /// Expands each ancestor so the node is shown, then presses near the right edge from y=1
        /// downward in 6-pixel steps until the node has the focus or y reaches 3000. A node that is
        /// never hit leaves the focus wherever the last press put it.
        /// </summary>
        static void Select(NTreeViewEx tree, NTreeNode node)
        {
            for (var p = node.Parent as NTreeNode; p != null; p = p.Parent as NTreeNode)
                p.Expand();
            for (int y = 1; tree.FocusedItem != node && y < 3000; y += 6)
                Raise(tree, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, tree.Width - 4, y, 0));
            Raise(tree, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, tree.Width - 4, 1, 0));
        }

        /// <summary>
        /// A logic item becomes a node at the drop point. A function-drawing item also gets its own
        /// DrawingTab, tagged with the node's element guid and titled with its caption, while the
        /// drawing it was dropped on stays active.
        /// </summary>
        [Fact]
        public void ANewGalleryItemMakesANodeAndANewDrawingFunctionItsOwnTab()
        {
            var tab = New("Gallery");
            try
            {
                var logic = Gallery(tab, "logic", new PointF(30, 200));
                Assert.StartsWith("logic", logic.Caption);
                Assert.Equal(new PointF(30, 200), logic.Bounds.Location);

                var function = Gallery(tab, "function-drawing", new PointF(40, 250));
                Assert.Equal("function-drawing", ((TagType)function.Tag).Value);
                var own = Globals.Active.DocumentManager.Documents.OfType<DrawingTab>().Single(d => d.Tag.ToString() == Guid(function));
                Assert.Equal(function.Caption, own.Text);
                Assert.Same(tab, Globals.Active.ActiveDocument);
            }
            finally { Close(); }
        }

        /// <summary>
        /// Dragging from logic's row-1 outgoing anchor to end1's row-0 incoming anchor makes a link
        /// with those row indexes. The link dialog sets the link's text on OK but not on Cancel.
        /// Dragging a node by its top-left corner onto the start link's bend splices it in, leaving
        /// three links.
        /// </summary>
        [Fact]
        public void RowsAreLinkedByDraggingLinksAreLabelledAndANodeMovedOntoALinkIsSpliced()
        {
            var tab = New("Links");
            var v = tab.Diagram.DiagramView;
            try
            {
                var start = Named(tab, "start");
                var end = Named(tab, "end1");
                var logic = Gallery(tab, "logic", new PointF(20, 220));
                Drag(v, Anchor(logic, 1, true), Anchor(end, 0, false));
                var link = tab.Diagram.Links.Single(l => l.Origin == logic);
                Assert.Equal(new[] { 1, 0 }, new[] { link.OriginIndex, link.DestinationIndex });

                // Each answer is armed just before its double-click. The second one fills in 9 and
                // then cancels, so the text must still be 4.
                App.AnswerNext(DialogResult.OK, d => ((form_link)d).Number = "4");
                Mouse(v, "OnMouseDoubleClick", link.ControlPoints[1], 2);
                App.AnswerNext(DialogResult.Cancel, d => ((form_link)d).Number = "9");
                Mouse(v, "OnMouseDoubleClick", link.ControlPoints[1], 2);
                Assert.Equal("4", link.Text);

                PointF corner = tab.Diagram.Links.Single(l => l.Origin == start).ControlPoints[1];
                var variable = Gallery(tab, "variable", new PointF(20, 280));
                PointF grip = new PointF(variable.Bounds.X + 2, variable.Bounds.Y + 2);
                Drag(v, grip, new PointF(corner.X - 2, corner.Y + 15));
                Assert.Equal(new[] { variable.Caption + ">end1", logic.Caption + ">end1", "start>" + variable.Caption }.OrderBy(s => s), Links(tab));
            }
            finally { Close(); }
        }

        [Fact]
        public void TheInfoButtonOfANodeShowsWhatItsHandlerShows()
        {
            var tab = New("Buttons");
            var v = tab.Diagram.DiagramView;
            try
            {
                var start = Named(tab, "start");
                var buttons = tab.Diagram.Nodes.OfType<ShapeNode>().Where(b => b.Bounds.IntersectsWith(start.Bounds)).ToList();
                string shown = null;
                App.AnswerNext(DialogResult.OK, d => shown = App.MessageText(d));
                Click(v, Center(buttons.Single(b => (string)b.Tag == "InfoTag")));
                Assert.Equal("Diagram_NodeClickedInfoTag", shown);
            }
            finally { Close(); }
        }

        /// <summary>
        /// The first double-click on the function node, answered Yes, brings its already open tab
        /// forward. That tab is then closed (Yes, then Yes to the dialog that follows, armed from
        /// the first fill) and the system tab is made active. After that, a double-click answered
        /// No opens a new tab tagged with the node's guid.
        /// </summary>
        [Fact]
        public void DoubleClickingADrawingFunctionFocusesItsTabOrOpensItsDrawing()
        {
            var tab = New("Double click");
            var v = tab.Diagram.DiagramView;
            var documents = Globals.Active.DocumentManager;
            try
            {
                var function = Gallery(tab, "function-drawing", new PointF(30, 220));
                var own = documents.Documents.OfType<DrawingTab>().Single(d => d != tab && d is DrawingTab);

                App.AnswerNext(DialogResult.Yes);
                Mouse(v, "OnMouseDoubleClick", Center(function), 2);
                Assert.Same(own, documents.ActiveDocument);

                App.AnswerNext(DialogResult.Yes, d => App.AnswerNext(DialogResult.Yes));
                documents.RemoveDocument(own);
                documents.ActiveDocument = tab;
                App.AnswerNext(DialogResult.No);
                Mouse(v, "OnMouseDoubleClick", Center(function), 2);
                var opened = documents.Documents.OfType<DrawingTab>().Single(d => d != tab);
                Assert.Equal(Guid(function), opened.Tag);
                Assert.Equal(function.Caption, opened.Text);
            }
            finally { Close(); }
        }

        /// <summary>
        /// Delete on start only reports in the status bar. On end1 it removes that node and its
        /// link, leaving start and three shape nodes.
        /// </summary>
        [Fact]
        public void TheDeleteKeyDeletesANodeButNotTheStart()
        {
            var tab = New("Deleting");
            var v = tab.Diagram.DiagramView;
            try
            {
                Click(v, Center(Named(tab, "start")));
                Raise(v, "OnKeyDown", new KeyEventArgs(Keys.Delete));
                Assert.Equal("Can not delete Start element.", Globals.Forms.StatusBarPanelLeft.Text);

                Click(v, Center(Named(tab, "end1")));
                Raise(v, "OnKeyDown", new KeyEventArgs(Keys.Delete));
                Assert.Equal(new[] { "start" }, tab.Diagram.Nodes.OfType<TableNode>().Select(n => n.Caption));
                Assert.Equal(3, tab.Diagram.Nodes.OfType<ShapeNode>().Count());
                Assert.Empty(tab.Diagram.Links);
            }
            finally { Close(); }
        }

        /// <summary>
        /// From 80, the button at column 3 gives 85, and two clicks on the one at column 1 give 75,
        /// in steps of 5. The track bar at column 2 sets 110 directly, and the label at column 0
        /// shows it with a percent sign. The zoom goes back to 80 in finally.
        /// </summary>
        [Fact]
        public void TheStatusBarSliderAndItsButtonsZoomTheDrawing()
        {
            var tab = New("Zoom");
            var zoom = Globals.Forms.ZoomControl;
            var table = (TableLayoutPanel)zoom.Controls[0];
            try
            {
                zoom.SetValue(80);
                Raise(table.GetControlFromPosition(3, 0), "OnClick", EventArgs.Empty);
                Assert.Equal(85f, tab.Diagram.DiagramView.ZoomFactor);
                Raise(table.GetControlFromPosition(1, 0), "OnClick", EventArgs.Empty);
                Raise(table.GetControlFromPosition(1, 0), "OnClick", EventArgs.Empty);
                Assert.Equal(75f, tab.Diagram.DiagramView.ZoomFactor);
                ((NTrackBar)table.GetControlFromPosition(2, 0)).TrackBarElement.Value = 110;
                Assert.Equal(110f, tab.Diagram.DiagramView.ZoomFactor);
                Assert.Equal("110%", table.GetControlFromPosition(0, 0).Text);
            }
            finally
            {
                zoom.SetValue(80);
                Close();
            }
        }

        /// <summary>
        /// With both options as they stand, closing the function's tab asks first: No keeps the
        /// tab, and Yes followed by No to saving drops it with no row written. With both options
        /// off, closing the system tab asks nothing, closes the system, leaves one document and
        /// stores a drawing that names the function's guid.
        /// </summary>
        [Fact]
        public void ClosingATabAsksAndSavesAsTheOptionsSayAndTheSystemTabClosesTheSystem()
        {
            var tab = New("Tabs");
            var documents = Globals.Active.DocumentManager;
            var options = new Options();
            string ask = options.GetValue("AskBeforeClosingTab"), save = options.GetValue("AskToSaveBeforeClosing");
            try
            {
                var function = Gallery(tab, "function-drawing", new PointF(30, 220));
                var own = documents.Documents.OfType<DrawingTab>().Single(d => d != tab);

                App.AnswerNext(DialogResult.No);
                documents.RemoveDocument(own);
                Assert.Contains(own, documents.Documents.Cast<NUIDocument>());

                App.AnswerNext(DialogResult.Yes, d => App.AnswerNext(DialogResult.No));
                documents.RemoveDocument(own);
                Assert.DoesNotContain(own, documents.Documents.Cast<NUIDocument>());
                Assert.Null(Row(Guid(function)));

                options.SetValue("AskBeforeClosingTab", "false");
                options.SetValue("AskToSaveBeforeClosing", "false");
                string guid = Globals.Active.SelectedSystem.ElementGuid;
                documents.RemoveDocument(tab);
                Assert.Null(Globals.Active.SelectedSystem);
                Assert.Single(documents.Documents.Cast<NUIDocument>());
                Assert.Contains(Guid(function), System.Text.Encoding.ASCII.GetString(Row(guid).DrawingXml));
            }
            finally
            {
                options.SetValue("AskBeforeClosingTab", ask);
                options.SetValue("AskToSaveBeforeClosing", save);
                Close();
            }
        }

        /// <summary>
        /// The drawing is serialised before saving and compared with the reloaded one, so any node,
        /// link text or position that saving or loading loses fails the test.
        /// </summary>
        [Fact]
        public void ASavedDrawingComesBackAsDrawn()
        {
            var tab = New("Reopened");
            string guid = Globals.Active.SelectedSystem.ElementGuid;
            PointF corner = tab.Diagram.Links[0].ControlPoints[1];
            Gallery(tab, "logic", new PointF((int)corner.X - 4, (int)corner.Y + 20));
            tab.Diagram.Links[0].Text = "2";
            Named(tab, "end1").Bounds = new RectangleF(150, 200, 40, 17);
            string drawn = tab.Diagram.SaveToString();
            App.Execute("file-save");
            Close();

            Utilities.LoadSystem(guid);
            try
            {
                Assert.Equal(drawn, ((DrawingTab)Globals.Active.ActiveDocument).Diagram.SaveToString());
            }
            finally { Close(); }
        }
    }
}
