/*
 * Shows the shell namespace from a root shell item in an ExplorerTreeViewWnd. Each node's Tag
 * holds its ShellItem, and only the root's direct subfolders are loaded up front. When the user
 * selects a node, SelectedFolderChanged is raised from the BeforeSelect handler. SelectFolder
 * walks a filesystem path down the tree instead, expanding and selecting each level, first through
 * the drive's container node or the "Network" item, then one subfolder at a time. A shared flag
 * mutes the per-click event during that walk, and a single event with the final path is raised at
 * the end.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace IXRANEX.GUI
{
    public class FolderView : UserControl
    {
        /// <summary>
        /// Raised with a path string, either from a user selection whose ShellItem yields a
        /// non-null path, or once after SelectFolder succeeds.
        /// </summary>
        public event SelectedFolderChangedHandler SelectedFolderChanged;
        private System.ComponentModel.IContainer components;
        private ExplorerTreeViewWnd treeWnd;
        private ShellItem m_shDesktop;
        /// <summary>
        /// While true, treeWnd_BeforeSelect returns at once, so the selections SelectFolder makes
        /// at each level raise no event.
        /// </summary>
        private bool allowSelectedFolderChangedEvent;

        public FolderView()
        {
            this.InitializeComponent();

            // The tree is given the system image list so that the IconIndex values stored on nodes
            // below index into it.
            SystemImageList.SetTVImageList(this.treeWnd.Handle);
            LoadRootNodes();
            this.treeWnd.BeforeSelect += new TreeViewCancelEventHandler(this.treeWnd_BeforeSelect);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.treeWnd = new ExplorerTreeViewWnd();
            this.SuspendLayout();
            // 
            // treeWnd
            // 
            this.treeWnd.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeWnd.HideSelection = false;
            this.treeWnd.Location = new System.Drawing.Point(0, 0);
            this.treeWnd.Name = "treeWnd";
            this.treeWnd.Size = new System.Drawing.Size(256, 109);
            this.treeWnd.TabIndex = 0;
            this.Controls.Add(this.treeWnd);
            this.Name = "FolderView";
            this.Size = new System.Drawing.Size(256, 109);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Builds a root node and one child per subfolder of the root item. A child gets a single
        /// "PH" node when it is a folder with subfolders, which gives it an expand button without
        /// enumerating its contents now.
        /// </summary>
        private void LoadRootNodes()
        {
            m_shDesktop = ShellItem.GetRootShellItem();
            TreeNode rootNode = new TreeNode();
            rootNode.Text = m_shDesktop.DisplayName;
            rootNode.ImageIndex = m_shDesktop.IconIndex;
            rootNode.SelectedImageIndex = m_shDesktop.IconIndex;
            rootNode.Tag = m_shDesktop;

            foreach (ShellItem shi in m_shDesktop.GetSubFolders())
            {
                TreeNode node = new TreeNode();
                node.Text = shi.DisplayName;
                node.ImageIndex = shi.IconIndex;
                node.SelectedImageIndex = shi.IconIndex;
                node.Tag = shi;
                if (shi.IsFolder && shi.HasSubFolder)
                    node.Nodes.Add("PH");

                rootNode.Nodes.Add(node);
            }
            // Any earlier nodes are cleared, so calling this again replaces the whole tree.
            treeWnd.Nodes.Clear();
            treeWnd.Nodes.Add(rootNode);
            rootNode.Expand();
        }

        public string SelectedPath
        {
            get
            {
                // A node must be selected here, because sel is dereferenced without a null check.
                TreeNode sel = treeWnd.SelectedNode;
                ShellItem shItem = sel.Tag as ShellItem;

                if (shItem != null)
                {
                    return (shItem.GetPath());
                }
                else
                {
                    // Nodes whose Tag is not a ShellItem, such as a "PH" placeholder with a null
                    // Tag, give an empty string.
                    return ("");
                }
            }
        }

        /// <summary>
        /// Runs before the selection moves, so the event reports the node being moved to. Nodes
        /// without a ShellItem, or whose item has no path, raise nothing.
        /// </summary>
        private void treeWnd_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            TreeNode node;

            if (this.allowSelectedFolderChangedEvent)
                return;

            node = e.Node;

            ShellItem shItem = node.Tag as ShellItem;

            if (shItem == null)
                return;

            string path = shItem.GetPath();

            if (path == null)
                return;

            this.OnSelectedFolderChanged(path);
        }

        protected virtual void OnSelectedFolderChanged(string path)
        {
            if (this.SelectedFolderChanged != null)
                SelectedFolderChanged(path);
        }

        /// <summary>
        /// Select a specific folder by selecting and expanding all parent folders to that folder
        /// </summary>
        /// <param name="path"></param>
        public void SelectFolder(string path)
        {
            if (!System.IO.Directory.Exists(path))
                throw new ArgumentException(string.Format("Specified path does not exist ({0})", path), "path");

            // The path is lowercased because the helpers compare it with lowercased shell paths.
            // For example, "C:\Data\Logs" becomes "c:\data\logs" and driveLetter becomes 'c'.
            string fullPath = System.IO.Path.GetFullPath(path).ToLower();
            char driveLetter = fullPath.ToCharArray()[0];
            ShellItem currentFolder;
            string[] folders;

            treeWnd.SuspendLayout();

            this.allowSelectedFolderChangedEvent = true;

            try
            {
                //need to determine if this is a local drive or a network drive

                //local path is a letter followed by colon and then followed by backslash
                //if first character is letter, then assume local
                //if first characters of fullpath are backslashes then assume network path
                ShellItem root = null;
                string remainingPath = null;
                if (char.IsLetter(driveLetter))
                {
                    root = this.SelectAndExpandDriveRoot(driveLetter);
                    // Skipping three characters drops "c:\" and leaves "data\logs".
                    remainingPath = fullPath.Substring(3, fullPath.Length - 3);
                }
                else
                {
                    // Splitting "\\server\share\dir" on backslashes gives "", "", "server", ...,
                    // so index 2 is the server name.
                    string networkPath = fullPath.Split(new char[] { '\\' })[2];
                    root = this.SelectAndExpandNetworkRoot(networkPath);

                    // This skips the two leading backslashes, the name and its separator: 2+6+1 =
                    // 9 characters for "server", which leaves "share\dir".
                    remainingPath = fullPath.Substring(2 + networkPath.Length + 1, fullPath.Length - (2 + networkPath.Length + 1));
                }

                if (root == null)
                    throw new ArgumentException(string.Format("Unable to find root in in path ({0})", path), "path");

                // Empty and blank segments, such as the one after a trailing backslash, are
                // dropped, so "data\logs\" gives ["data", "logs"].
                folders = remainingPath.Split('\\').Select(X => X.Trim()).Where(X => X.Length != 0).ToArray();

                currentFolder = root;

                //for the folders in the path, expand each from the root to the desired
                //folder node and select it
                foreach (string folder in folders)
                {
                    try
                    {
                        // Each step returns the child's ShellItem, which becomes the parent
                        // searched for the next segment. A failure is rethrown with the whole path
                        // in its message.
                        currentFolder = SelectAndExpandSubFolder(currentFolder, folder);
                    }
                    catch (ArgumentException ax)
                    {
                        throw new ArgumentException(string.Format("Failed expanding folder: {0}", path), ax);
                    }
                }
            }
            finally
            {
                // Runs even when a lookup throws, so later user clicks raise the event again and
                // the tree's layout resumes.
                this.allowSelectedFolderChangedEvent = false;
                treeWnd.ResumeLayout();
            }

            // Reached only when every level was found, and it reports the lowercased full path.
            this.OnSelectedFolderChanged(fullPath);
        }

        /// <summary>
        /// Matches the lowercased last segment of each child's Path against folderName, which
        /// SelectFolder has already lowercased, and the first match wins. The node is expanded
        /// before it is selected, so the next level can be found under it.
        /// </summary>
        private ShellItem SelectAndExpandSubFolder(ShellItem parent, string folderName)
        {
            foreach (ShellItem child in parent.GetSubFolders())
            {
                if (System.IO.Path.GetFileName(child.Path).ToLower() == folderName)
                {
                    TreeNode node = treeWnd.GetTreeNodeByShellItem(child);

                    if (node == null)
                        throw new ArgumentException("Could not find specified node");

                    node.Expand();
                    treeWnd.SelectedNode = node;
                    return child;
                }
            }

            throw new ArgumentException("Could not find specified folder: [" + folderName + "]");
        }

        /// <summary>
        /// Searches two levels: each top-level subfolder of the root, then that subfolder's
        /// children, for one whose path equals for example "c:\". The top-level item that holds the
        /// drive is its container.
        /// </summary>
        private ShellItem SelectAndExpandDriveRoot(char driveLetter)
        {
            string driveRoot;
            ShellItem drive = null;
            ShellItem driveContainer = null;

            driveRoot = driveLetter.ToString() + ":\\";
            driveRoot = driveRoot.ToLower();

            foreach (ShellItem subFolder in m_shDesktop.GetSubFolders())
            {
                foreach (ShellItem child in subFolder.GetSubFolders())
                {
                    if (child.Path.ToLower() == driveRoot)
                    {
                        drive = child;
                        // This break leaves only the inner loop, and the drive != null check below
                        // stops the outer one.
                        break;
                    }
                }
                
                if (drive != null)
                {
                    driveContainer = subFolder;
                    break;
                }
            }

            if (driveContainer == null || drive == null)
                throw new ArgumentException("Could not find specified drive: [" + driveLetter.ToString() + "]");

            TreeNode driveContainerNode = treeWnd.GetTreeNodeByShellItem(driveContainer);

            if (driveContainerNode == null)
                throw new ArgumentException("Could not find specified node: [" + driveContainer.DisplayName + "]");

            // The container is expanded first so that the drive's node exists before it is looked
            // up.
            driveContainerNode.Expand();

            //now that we've expanded the drive container, we should be able to get the sub-node
            //that represents the drive
            driveContainerNode = treeWnd.GetTreeNodeByShellItem(drive);

            if (driveContainerNode == null)
                throw new ArgumentException("Could not find specified node: [" + drive.DisplayName + "]");

            driveContainerNode.Expand();
            treeWnd.SelectedNode = driveContainerNode;

            return drive;
        }

        /// <summary>
        /// Takes the server name from a UNC path and asks the top-level item whose DisplayName is
        /// exactly "Network" for the child "\\name". The remaining segments, starting with the
        /// share, are then resolved as subfolders of the returned item.
        /// </summary>
        private ShellItem SelectAndExpandNetworkRoot(string networkName)
        {
            ShellItem networkContainer = null;
            ShellItem networkPC = null;

            foreach (ShellItem subFolder in m_shDesktop.GetSubFolders())
            {
                if (subFolder.DisplayName == "Network")
                    networkPC = subFolder.GetShellItemChild(@"\\" + networkName);

                if (networkPC != null)
                {
                    networkContainer = subFolder;
                    break;
                }
            }

            if (networkContainer == null || networkPC == null)
                throw new ArgumentException("Could not find specified network PC");

            //to make sure we find a node to work with, add the node based on the shell item
            treeWnd.AddNetworkNode(networkPC);

            //now that we have a node we can use, expand the network container
            //and then the network PC
            TreeNode node = treeWnd.GetTreeNodeByShellItem(networkContainer);
            if (node == null)
                throw new ArgumentException("Could not find specified node");

            // The container is expanded before the server node, so the server node sits inside an
            // open parent when it is selected.
            node.Expand();

            node = treeWnd.GetTreeNodeByShellItem(networkPC);
            if (node == null)
                throw new ArgumentException("Could not find specified node");

            node.Expand();
            treeWnd.SelectedNode = node;

            return networkPC;
        }
    }
}
