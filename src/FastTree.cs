using System.Windows.Forms;

namespace Calralio.FastTrees
{
    /// <summary>
    /// A TreeView whose FastTreeNodes load their children when they are first expanded.
    /// </summary>
    public class FastTree : TreeView
    {
        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            FastTreeNode node = e.Node as FastTreeNode;
            if (node != null && !node.Data.WasLoaded)
            {
                node.Nodes.Clear();
                node.Data.LoadChildNodes(node);
            }
            base.OnBeforeExpand(e);
        }
    }
}
