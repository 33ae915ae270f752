namespace Calralio.FastTrees
{
    /// <summary>
    /// The data behind a FastTreeNode: its label, and the children it loads on first expansion.
    /// </summary>
    public interface IFastTreeNodeData
    {
        void LoadChildNodes(FastTreeNode node);
        bool HasChildren(FastTreeNode node);
        string Text { get; set; }
        bool WasLoaded { get; }
    }
}
