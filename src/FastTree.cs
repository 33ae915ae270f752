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
                // Drops the placeholder, and any folder the watcher added before this first load,
                // since LoadChildNodes lists it again.
                node.Nodes.Clear();
                node.Data.LoadChildNodes(node);
            }
            base.OnBeforeExpand(e);
        }

        /// <summary>
        /// Hands an edited label to the node's data, then shows the data's text, which a refused
        /// rename leaves as it was.
        /// </summary>
        protected override void OnAfterLabelEdit(NodeLabelEditEventArgs e)
        {
            base.OnAfterLabelEdit(e);
            FastTreeNode node = e.Node as FastTreeNode;
            if (node != null && e.Label != null && !e.CancelEdit)
            {
                node.Data.Text = e.Label;
                e.CancelEdit = true;
                node.Text = node.Data.Text;
            }
        }
    }
}
