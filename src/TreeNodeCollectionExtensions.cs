using System.Collections.Generic;
using System.Windows.Forms;

namespace Calralio.FastTrees
{
    /// <summary>
    /// The calls the node data makes on a FastTreeNode's Nodes.
    /// </summary>
    public static class TreeNodeCollectionExtensions
    {
        public static FastTreeNode Add(this TreeNodeCollection nodes, IFastTreeNodeData data)
        {
            FastTreeNode node = new FastTreeNode(data);
            nodes.Add(node);
            return node;
        }

        public static void Remove(this TreeNodeCollection nodes, IFastTreeNodeData data)
        {
            foreach (TreeNode node in nodes)
            {
                FastTreeNode fastNode = node as FastTreeNode;
                if (fastNode != null && fastNode.Data == data)
                {
                    nodes.Remove(fastNode);
                    return;
                }
            }
        }

        /// <summary>
        /// Yields the data of the child FastTreeNodes; the placeholder and plain text nodes are
        /// skipped.
        /// </summary>
        public static IEnumerable<IFastTreeNodeData> GetDataEnumerator(this TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                FastTreeNode fastNode = node as FastTreeNode;
                if (fastNode != null)
                {
                    yield return fastNode.Data;
                }
            }
        }
    }
}
