/*
 * Node data for an item that can never have children. HasChildren is always false, LoadChildNodes
 * does nothing, and WasLoaded is always true, so the node counts as already loaded. It holds a
 * display Text and an optional Data object that the class itself never reads.
 */
using System.Windows.Forms;


namespace Calralio.FastTrees
{
    /// <summary>
    /// definicja węzła pozbawionego dzieci
    /// </summary>
    public class LeafFastTreeNodeData : IFastTreeNodeData
	{
		private object data = null;
        private string text = "";
        public object Data { get { return this.data; } set { this.data = value; } }

        public LeafFastTreeNodeData(string _text, object _data)
        {
            this.text = _text;
            this.data = _data;
        }
        public LeafFastTreeNodeData(string _text)
        {
            this.text = _text;
        }
        public LeafFastTreeNodeData()
        {
        }
        #region IFastTreeNodeData Members

        public void LoadChildNodes(FastTreeNode node)
        {
        }

        public bool HasChildren(FastTreeNode node)
        {
            return false;
        }

        public string Text
        {
            get
            {
                return this.text;
            }
            set
            {
                this.text = value;
            }
        }
        /// <summary>
        /// Returning true marks the node as loaded from the start, since it has nothing to load.
        /// </summary>
        public bool WasLoaded
        {
            get { return true; }
        }
        #endregion
    }
}
