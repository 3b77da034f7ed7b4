/*
 * Checks the main window as App.Main first shows it: the top-level menus in order, their file-exit
 * entry, the command with ID 110, the eight contexts of range 1, iMA in the function toolbox tree
 * and the welcome document.
 */
using System.Collections.Generic;
using System.Linq;
using Nevron.UI.WinForm.Controls;
using talvaRel.UX.Controls;
using Xunit;

namespace talvaRel.Tests
{
    public class StartTests
    {
        /// <summary>
        /// Flattens a tree depth first, each node before its children, by recursing over n.Nodes.
        /// </summary>
        internal static IEnumerable<NTreeNode> AllNodes(IEnumerable<NTreeNode> nodes)
        {
            return nodes.SelectMany(n => new[] { n }.Concat(AllNodes(n.Nodes.Cast<NTreeNode>())));
        }

        [Fact]
        public void MainWindowOpensWithMenusToolbarToolboxAndWelcome()
        {
            var main = App.Main;
            var contexts = Globals.Forms.CommandBarsManager.Contexts.Cast<NCommandContext>().ToList();

            Assert.Equal(new[] { "File", "Edit", "View", "Help" }, contexts.Where(c => c.RangeID == 0).Select(c => c.Properties.Text));
            Assert.Contains(contexts.Where(c => c.RangeID == 0).SelectMany(c => c.Contexts.Cast<NCommandContext>()), c => (string)c.Properties.Tag == "file-exit");
            Assert.Equal("button-language", Globals.Forms.CommandBarsManager.Contexts.ContextFromID(110).Properties.Tag);
            Assert.Equal(8, contexts.Count(c => c.RangeID == 1));

            var functions = FormFactory.ToolBoxTreeviews.Single(t => t.Tag.ToString() == "toolbox-function");
            Assert.Contains(AllNodes(functions.Nodes.Cast<NTreeNode>()), n => n.Text == "iMA");

            Assert.Contains(Globals.Active.DocumentManager.Documents, d => d is WelcomeDocument);
        }
    }
}
