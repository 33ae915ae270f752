using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Calralio.FastTrees
{
    /// <summary>
    /// Shows a FastTree with the folder named on the command line, HKEY_CURRENT_USER and a leaf.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            FastTree tree = new FastTree();
            tree.Dock = DockStyle.Fill;
            tree.LabelEdit = true;
            DirectoryFastTreeNodeData folder = new DirectoryFastTreeNodeData(args[0], true);
            folder.ParentNode = tree.Nodes.Add(folder);
            tree.Nodes.Add(new RegistryFastTreeNodeData(Registry.CurrentUser));
            tree.Nodes.Add(new LeafFastTreeNodeData("A leaf"));
            Form form = new Form();
            form.Controls.Add(tree);
            Application.Run(form);
        }
    }
}
