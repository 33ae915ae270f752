using System.Windows.Forms;

namespace Calralio.FastTrees
{
    /// <summary>
    /// A tree node that carries its IFastTreeNodeData; until the data is loaded, a node with
    /// children holds one placeholder child so that the tree shows an expander.
    /// </summary>
    public class FastTreeNode : TreeNode
    {
        private IFastTreeNodeData data;
        public IFastTreeNodeData Data { get { return data; } }

        public FastTreeNode(IFastTreeNodeData _data)
        {
            data = _data;
            Text = data.Text;
            if (!data.WasLoaded && data.HasChildren(this))
            {
                Nodes.Add("");
            }
        }
    }
}
