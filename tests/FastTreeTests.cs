/*
 * Exercises FastTree with xUnit against real folders under the temp path and a throwaway
 * HKEY_CURRENT_USER key, checking lazy loading, label-edit renames, watcher updates and error
 * cases. Each test builds its own FastTree and adds data through the Add extension, which wraps
 * the data in a FastTreeNode that holds a placeholder child until it is first expanded. Calling
 * Expand runs OnBeforeExpand, so the asserts made before and after it tell the placeholder apart
 * from loaded children. Tests that create a temp folder delete it as their last step.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace Calralio.FastTrees
{
    public class FastTreeTests
    {
        private static string TempFolder()
        {
            // A GUID in "N" format gives each call its own folder name, so tests never collide on
            // a path.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }

        private static string[] SortedLabels(TreeNode node)
        {
            string[] labels = new string[node.Nodes.Count];
            for (int i = 0; i < labels.Length; i++)
            {
                labels[i] = node.Nodes[i].Text;
            }
            // Sorting makes the comparison independent of the order in which the children were
            // added.
            Array.Sort(labels);
            return labels;
        }

        [Fact]
        public void FolderLoadsItsSubfoldersOnce()
        {
            string path = TempFolder();
            Directory.CreateDirectory(Path.Combine(path, "a"));
            Directory.CreateDirectory(Path.Combine(path, "b\\c"));
            File.WriteAllText(Path.Combine(path, "f.txt"), "");
            FastTreeNode root = new FastTree().Nodes.Add(new DirectoryFastTreeNodeData(path));
            // The single child here is the placeholder, even though the folder holds two
            // subfolders and a file.
            Assert.Equal(1, root.Nodes.Count);
            root.Expand();
            TreeNode first = root.Nodes[0];
            root.Collapse();
            root.Expand();
            // The same instance after collapsing and expanding again shows that the second
            // expansion did not reload, because WasLoaded stays true.
            Assert.Same(first, root.Nodes[0]);
            // f.txt is not listed, since only subfolders become children.
            Assert.Equal(new string[] { "a", "b" }, SortedLabels(root));
            foreach (TreeNode child in root.Nodes)
            {
                // "b" holds "c" and so gets one placeholder, while the empty "a" gets none.
                Assert.Equal(child.Text == "b" ? 1 : 0, child.Nodes.Count);
            }
            Directory.Delete(path, true);
        }

        private static void EditLabel(FastTree tree, TreeNode node, string label)
        {
            node.BeginEdit();
            tree.Controls[0].Text = label;
            // Passing false commits the edit instead of cancelling it, so the label goes through
            // OnAfterLabelEdit to Data.Text.
            node.EndEdit(false);
        }

        [Fact]
        public void RenamingAFolderMovesItOnDisk()
        {
            string path = TempFolder();
            Directory.CreateDirectory(Path.Combine(path, "old"));
            Directory.CreateDirectory(Path.Combine(path, "taken"));
            FastTree tree = new FastTree();
            DirectoryFastTreeNodeData data = new DirectoryFastTreeNodeData(Path.Combine(path, "old"));
            FastTreeNode node = tree.Nodes.Add(data);
            // Renaming onto an existing folder throws IOException, and the next asserts show that
            // both Path and the folder on disk are left as they were.
            Assert.Throws<IOException>(delegate { EditLabel(tree, node, "taken"); });
            Assert.Equal(Path.Combine(path, "old"), data.Path);
            Assert.True(Directory.Exists(Path.Combine(path, "old")));
            EditLabel(tree, node, "new");
            Assert.Equal("new", node.Text);
            Assert.Equal(path + "\\new", data.Path);
            Assert.True(Directory.Exists(Path.Combine(path, "new")));
            Assert.False(Directory.Exists(Path.Combine(path, "old")));
            Directory.Delete(path, true);
        }

        private static void WaitForCount(TreeNode node, int count)
        {
            // Polls up to 50 times at 100 ms, about five seconds in all, because the watcher
            // reports changes asynchronously.
            for (int i = 0; i < 50 && node.Nodes.Count != count; i++)
            {
                System.Threading.Thread.Sleep(100);
            }
            Assert.Equal(count, node.Nodes.Count);
        }

        [Fact]
        public void WatcherShowsCreatedAndDeletedFolders()
        {
            string path = TempFolder();
            DirectoryFastTreeNodeData data = new DirectoryFastTreeNodeData(path, true);
            data.ParentNode = new FastTree().Nodes.Add(data);
            // The file must not add a node, so the count reaching 1 comes from the folder alone.
            File.WriteAllText(Path.Combine(path, "f.txt"), "");
            Directory.CreateDirectory(Path.Combine(path, "made"));
            WaitForCount(data.ParentNode, 1);
            Assert.Equal("made", data.ParentNode.Nodes[0].Text);
            Directory.Delete(Path.Combine(path, "made"));
            WaitForCount(data.ParentNode, 0);
            Directory.Delete(path, true);
        }

        [Fact]
        public void FolderRulesAndErrors()
        {
            Assert.Throws<DirectoryNotFoundException>(delegate { new DirectoryFastTreeNodeData(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))); });
            Assert.Equal("/", new FastTree().Nodes.Add(new DirectoryFastTreeNodeData("/")).Text);
            // Here even root may not list /proc/1/map_files: it shows no expander and loads no children.
            FastTreeNode locked = new FastTree().Nodes.Add(new DirectoryFastTreeNodeData("/proc/1/map_files"));
            Assert.Equal(0, locked.Nodes.Count);
            // Calling LoadChildNodes directly still marks the data as loaded even though the
            // listing yields nothing.
            locked.Data.LoadChildNodes(locked);
            Assert.True(locked.Data.WasLoaded);
            Assert.Equal(0, locked.Nodes.Count);
        }

        [Fact]
        public void RegistryKeyLoadsItsSubkeys()
        {
            string name = "software\\fasttreestest" + Guid.NewGuid().ToString("N");
            RegistryKey key = Registry.CurrentUser.CreateSubKey(name);
            key.CreateSubKey("one");
            key.CreateSubKey("two");
            try
            {
                Assert.Equal("HKEY_CURRENT_USER", new FastTree().Nodes.Add(new RegistryFastTreeNodeData(Registry.CurrentUser)).Text);
                FastTreeNode root = new FastTree().Nodes.Add(new RegistryFastTreeNodeData(key));
                // Substring(9) drops "software\\" (nine characters), leaving the key's last name
                // segment as the label.
                Assert.Equal(name.Substring(9), root.Text);
                root.Expand();
                Assert.Equal(new string[] { "one", "two" }, SortedLabels(root));
            }
            finally
            {
                // Runs even when an assert fails, removing the test key together with its subkeys.
                Registry.CurrentUser.DeleteSubKeyTree(name);
            }
        }

        [Fact]
        public void LeafHasNoChildren()
        {
            FastTreeNode root = new FastTree().Nodes.Add(new LeafFastTreeNodeData("leaf"));
            root.Expand();
            // A leaf gets no placeholder, and expanding it adds nothing.
            Assert.Equal(0, root.Nodes.Count);
        }
    }
}
