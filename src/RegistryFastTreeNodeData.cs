/*
 * Wraps a registry key as tree node data. Text is the last segment of the key's name, and
 * HasChildren asks the key for its current subkey count. LoadChildNodes opens each subkey
 * read-only and adds it as a child. A subkey that throws SecurityException when opened is still
 * listed by name with an Access Denied suffix. Renaming is not supported: setting Text shows an
 * error box and leaves the name unchanged.
 */
using System;
using Microsoft.Win32;
using System.Security;
using System.Windows.Forms;

namespace Calralio.FastTrees
{
    /// <summary>
    /// Obsługa drzewa rejestru systemu operacyjnego
    /// </summary>
    public class RegistryFastTreeNodeData : IFastTreeNodeData
    {
        protected RegistryKey key = null;
        protected string text = null;
        protected bool wasLoaded;
        public RegistryFastTreeNodeData(RegistryKey _key)
        {
            key = _key;
            string keyName = key.Name;
            // "HKEY_CURRENT_USER\\Software" gives "Software". A root name with no backslash, or a
            // name that ends in one, is used whole.
            int index = keyName.LastIndexOf('\\');
            if ((index != -1)&&(keyName.Length!=index+1))
            {
                text = keyName.Substring(index + 1);
            }
            else
            {
                text = keyName;
            }
        }
        /// <summary>
        /// Zwraca nazwe na podstawie klucza.
        /// </summary>
        public override string ToString()
        {
            return key.Name;
        }
        public RegistryKey Key
        {
            get { return key; }
            set { key = value; }
        }
        #region IFastTreeNodeData Members
        public bool WasLoaded { get { return this.wasLoaded; } }
        public virtual void LoadChildNodes(FastTreeNode node)
        {
            // Shows the wait cursor while subkeys are opened and resets it to Default once the
            // loop ends.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            if (key == null)
                return;
            string[] subKeys = key.GetSubKeyNames();
            for (int i = 0; i < subKeys.Length; i++)
            {
                try
                {
                    // Subkeys are opened read-only, so a key that can be read but not written can
                    // still be browsed.
                    RegistryKey subKeyRegistry = key.OpenSubKey(subKeys[i]);
                    node.Nodes.Add(new RegistryFastTreeNodeData(subKeyRegistry));
                }
                catch (SecurityException)
                {
                    // The entry is added from text alone, so it carries no key and cannot be
                    // expanded.
                    node.Nodes.Add(subKeys[i] + " (Access Denied)");
                }
            }
            wasLoaded = true;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        public bool HasChildren(FastTreeNode node)
        {
            // Read from the key on every call, so unlike the folder data nothing is cached.
            if (key.SubKeyCount == 0)
                return false;
            return true;
        }

        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                MessageBox.Show("The method or operation is not implemented.", "I do not know how to rename registry key!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion
    }
}
