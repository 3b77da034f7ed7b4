using System.Linq;
using System.Windows.Forms;

using Nevron.UI.WinForm.Controls;
using talvaRel.Classes.Tree;

namespace talvaRel.UX.Controls
{
    /// <summary>
    /// A search box over a toolbox tree: typing shows only the nodes whose text contains it. The
    /// tree is the one given, or else the toolbox tree with the same tag.
    /// </summary>
    public class cToolBoxSearch : UserControl
    {
        private object m_tag;
        private NTreeViewEx m_tree;
        private TextBox m_textBox = new TextBox();

        public cToolBoxSearch(object tag)
        {
            m_tag = tag;
            this.Height = m_textBox.Height + 6;
            m_textBox.Dock = DockStyle.Fill;
            m_textBox.TextChanged += (s, e) => Search(m_textBox.Text);
            this.Controls.Add(m_textBox);
        }

        public NTreeViewEx Treeview
        {
            set { m_tree = value; }
        }

        private void Search(string text)
        {
            cTreeView tree = (m_tree ?? FormFactory.ToolBoxTreeviews.FirstOrDefault(t => Equals(t.Tag, m_tag))) as cTreeView;
            if (tree != null)
                tree.Filter(text, string.IsNullOrEmpty(text));
        }
    }
}
