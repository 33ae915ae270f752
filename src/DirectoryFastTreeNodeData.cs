/*
 * Wraps a file system folder as node data for a tree that loads lazily. HasChildren reports
 * whether the folder has any subfolders, and LoadChildNodes adds one child node for each of them.
 * HasChildren stores its first answer and reuses it afterwards. An optional FileSystemWatcher adds
 * and removes child nodes as folders appear or vanish directly under the path, but its handlers do
 * nothing until ParentNode is set to the tree node that holds this data. Text shows the last path
 * segment, and renaming it moves the folder on disk.
 */
using System.IO;
namespace Calralio.FastTrees
{
	/// <summary>
	/// Abstrakcja drzewa katalogów systemu operacyjnego.
	/// </summary>
	public class DirectoryFastTreeNodeData:IFastTreeNodeData 
    {
        /// <summary>
        /// Set only by LoadChildNodes and read through WasLoaded.
        /// </summary>
        private bool wasLoaded;
        /// <summary>
        /// Caches the HasChildren answer, which stays NotChecked until the first call.
        /// </summary>
        private enum HasSubDirsState  { Has, DoesNotHas, NotChecked };
        /// <summary>
        /// Stays null unless the second constructor is called with initWatcher true.
        /// </summary>
        private FileSystemWatcher watcher;
        /// <summary>
        /// The tree node that holds this data; both watcher handlers ignore events while it is
        /// null.
        /// </summary>
        private FastTreeNode parentNode;
        public FastTreeNode ParentNode { get { return parentNode; } set { parentNode = value; } }
        private string path = "";
        private HasSubDirsState HasSubDirs = HasSubDirsState.NotChecked;
        /// <summary>
        /// Throws DirectoryNotFoundException for a missing folder and creates no watcher.
        /// </summary>
        public DirectoryFastTreeNodeData(string _path)
        {
            if (!Directory.Exists(_path))
            {
                throw new DirectoryNotFoundException("Directory '" + _path + "' does not exist");
            }
            path = _path;
        }
        public DirectoryFastTreeNodeData(string _path, bool initWatcher)
        {
            if (!Directory.Exists(_path))
            {
                throw new DirectoryNotFoundException("Directory '" + _path + "' does not exist");
            }
            path = _path;
            if (initWatcher)
            {
                // Only direct children are watched, as only they are nodes of this one.
                watcher = new FileSystemWatcher(path);
                watcher.Created += new FileSystemEventHandler(watcher_Created);
                watcher.Deleted += new FileSystemEventHandler(watcher_Deleted);
                watcher.EnableRaisingEvents = true;
            }
        }
        public string Path { get { return path; } }
        /// <summary>
        /// Finds the child whose path matches the reported full path exactly as a string, removes
        /// it, and stops at the first match.
        /// </summary>
        private void watcher_Deleted(object sender, FileSystemEventArgs e)
        {
            if (parentNode != null)
            {
                foreach (DirectoryFastTreeNodeData data in parentNode.Nodes.GetDataEnumerator())
                {
                    if (data.path == e.FullPath)
                    {
                        parentNode.Nodes.Remove(data);
                        break;
                    }
                }
            }
        }
        private void watcher_Created(object sender, FileSystemEventArgs e)
        {
            if (parentNode != null)
            {
                // The watcher also reports created files, so this check keeps only folders.
                if (Directory.Exists(e.FullPath))
                {
                    // Child nodes get no watcher of their own, so a folder created below one shows
                    // only if that node is first expanded after it.
                    DirectoryFastTreeNodeData fdata = new DirectoryFastTreeNodeData(e.FullPath, false);
                    FastTreeNode newNode = parentNode.Nodes.Add(fdata);
                    // Linking the new data back to its node lets that child's own handlers work
                    // later, if it ever gets a watcher.
                    fdata.parentNode = newNode;
                }
            }
        }
        /// <summary>
        /// The direct subfolders; a folder the user may not list has none.
        /// </summary>
        private string[] GetSubDirectories()
        {
            try
            {
                return Directory.GetDirectories(path);
            }
            catch (System.UnauthorizedAccessException)
            {
                // A folder that cannot be listed then counts as empty, so HasChildren returns
                // false and LoadChildNodes adds nothing.
                return new string[0];
            }
        }
        public override string ToString() { return path; }
        public bool WasLoaded { get { return this.wasLoaded; } }
        #region IFastTreeNodeData Members

        /// <summary>
        /// Each child is created with no watcher of its own.
        /// </summary>
        public virtual void LoadChildNodes(FastTreeNode node)
        {
            string[] directories = GetSubDirectories();
            foreach (string directory in directories)
            {
               node.Nodes.Add(new DirectoryFastTreeNodeData(directory, false));
            }
            wasLoaded = true;
        }

        public bool HasChildren(FastTreeNode node)
        {
            switch (HasSubDirs)
            {
                case HasSubDirsState.Has:
                    return true;
                case HasSubDirsState.DoesNotHas:
                    return false;
                default:
                    // Only the first call reads the disk. For example, a folder with three
                    // subfolders is cached as Has, and later calls return true even if those
                    // folders are deleted.
                    if (GetSubDirectories().Length > 0)
                    {
                        HasSubDirs = HasSubDirsState.Has;
                        return true;
                    }
                    else
                    {
                        HasSubDirs = HasSubDirsState.DoesNotHas;
                        return false;
                    }
            }
        }

        public string Text
        {
            
            get
            {
                // For "C:\\Work" this gives "Work". For a drive root such as "C:\\" the file name
                // is empty, so the full path is shown instead.
                string text = System.IO.Path.GetFileName(path);
                if (text != "")
                    return text;
                else
                    return path;
            }
            set
            {
                if (value != Text)
                {
                    // With path "C:\\Work\\Old" and value "New", the folder moves to
                    // "C:\\Work\\New" and path is updated. If Move throws, path keeps its old
                    // value because it is assigned afterwards.
                    System.IO.Directory.Move(path, System.IO.Path.GetDirectoryName(path) + '\\' + value);
                    path = System.IO.Path.GetDirectoryName(path) + '\\' + value;
                }
            }
        }
        #endregion
    }
}
