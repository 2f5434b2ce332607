using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;

namespace IXRANEX.GUI
{
    /// <summary>
    /// Customized TreeView Shell
    /// </summary>
    class ExplorerTreeViewWnd : TreeView
    {
        /// <summary>
        /// Hash to store the persistent tree node, cache for lazy loading
        /// </summary>
        private Dictionary<string, TreeNode> nodeTable = new Dictionary<string, TreeNode>();

        /// <summary>
        /// List of a series of network paths
        /// </summary>
        private List<ShellItem> networkNodes = new List<ShellItem>();

        /// <summary>
        /// Get key of a tree node when doing lazy loading
        /// </summary>
        /// <param name="item">A shell item</param>
        /// <returns></returns>
        private string GetKey(ShellItem item)
        {
            // Key is path plus display name. Two items with the same pair share one entry, and the
            // node added last, the one in the tree after an expand, wins.
            string key = item.Path + item.DisplayName;
            return key;
        }

        /// <summary>
        /// Add Node to hash
        /// </summary>
        /// <param name="item">shell item</param>
        /// <param name="node"></param>
        private void AddNode(ShellItem item, TreeNode node)
        {
            string key = GetKey(item);
            try
            {
                nodeTable[key] = node;
            }
            catch (ArgumentException aex) 
            {
                Console.WriteLine("Exception in ExporerTreeViewWnd.AddNode, key: " + key + ", Exception: " + aex.ToString());
            }

        }

        /// <summary>
        /// Get Tree Node by path and displayname
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public TreeNode GetTreeNodeByShellItem(ShellItem item)
        {
            string key = GetKey(item);
            // Throws KeyNotFoundException for an item whose node was never expanded into view.
            return nodeTable[key];
        }

        /// <summary>
        /// Append users input network path
        /// </summary>
        /// <param name="item"></param>
        public void AddNetworkNode(ShellItem item)
        {
            // A share already listed is not added again.
            string key = GetKey(item);
            if (!networkNodes.Exists(node => GetKey(node) == key))
                networkNodes.Add(item);
        }

        /// <summary>
        /// A set of methods for detecting and binding network paths
        /// </summary>
        /// <param name="e"></param>
        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            Cursor cursor = this.Cursor;

            if (cursor != Cursors.WaitCursor)
                this.Cursor = Cursors.WaitCursor;

            try
            {
                // Children are rebuilt on every expand, which also removes the "PH" placeholder.
                e.Node.Nodes.Clear();

                ShellItem shellItem = (ShellItem)e.Node.Tag;

                // The Network node does not list its shell children. It shows only networkNodes
                // and gets the context menu.
                if (shellItem.DisplayName != "Network")
                {
                    foreach (ShellItem childShellItem in shellItem.GetSubFolders())
                    {
                        TreeNode newNode = CreateTreeNode(childShellItem);

                        if (childShellItem.IsFolder && childShellItem.HasSubFolder)
                            newNode.Nodes.Add("PH");

                        AddNode(childShellItem, newNode);

                        e.Node.Nodes.Add(newNode);
                    }
                }
                else
                {
                    // Create and bind right-click menu
                    ContextMenu contextMenu = new System.Windows.Forms.ContextMenu();

                    // Append users input network path
                    MenuItem addNetworkPathItem = new System.Windows.Forms.MenuItem("Add Network Path");
                    addNetworkPathItem.Click += new EventHandler(addNetworkPathItem_Click);
                    addNetworkPathItem.Tag = e.Node;
                    contextMenu.MenuItems.Add(addNetworkPathItem);

                    // Network path detection
                    MenuItem networkDiscoveryItem = new System.Windows.Forms.MenuItem("Network Discovery");
                    networkDiscoveryItem.Click += new EventHandler(networkDiscoveryItem_Click);
                    networkDiscoveryItem.Tag = e.Node;
                    contextMenu.MenuItems.Add(networkDiscoveryItem);

                    // Bind the context menu to the current tree node
                    e.Node.ContextMenu = contextMenu;

                    foreach (ShellItem childShellItem in networkNodes)
                    {
                        TreeNode newNode = CreateTreeNode(childShellItem);

                        if (childShellItem.IsFolder && childShellItem.HasSubFolder)
                            newNode.Nodes.Add("PH");

                        AddNode(childShellItem, newNode);

                        e.Node.Nodes.Add(newNode);
                    }
                }
                base.OnBeforeExpand(e);
            }
            finally
            {
                this.Cursor = cursor;
            }
        }

        /// <summary>
        /// Interactions of inputting network path
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void addNetworkPathItem_Click(object sender, EventArgs e)
        {
            using TextInputDialog dialog = new TextInputDialog("Enter Network Path with prefix '\\\\'", "Network Path:", "");
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                this.Cursor = Cursors.WaitCursor;
                string networkPath = dialog.Value;

                if (string.IsNullOrWhiteSpace(networkPath))
                {
                    this.Cursor = Cursors.Default;
                    return;
                }

                try
                {
                    // Check to see whether the network path starts with "\\" or not
                    string prefix = networkPath.Substring(0, 2);
                    if (prefix != "\\\\")
                    {
                        System.Windows.Forms.MessageBox.Show("Network path must start with '\\\\'!",
                                    "Network error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // Get deviceName from network path
                    string[] pathContainer = networkPath.Split(new char[] { '\\' });

                    //Check the validity of the network path
                    if (pathContainer.Length < 3)
                    {
                        System.Windows.Forms.MessageBox.Show("Network path not valid!\n\nPath: [" + networkPath + "]",
                                "Network error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // The deviceName of the network path
                    string deviceName = pathContainer[2];

                    // Append the newly discovered device to the right-click page as a ShellItem class
                    MenuItem menuItem = sender as MenuItem;
                    TreeNode curNode = menuItem.Tag as TreeNode;
                    ShellItem curShellItem = curNode.Tag as ShellItem;
                    ShellItem addedShellItem = curShellItem.GetShellItemChild(prefix + deviceName);

                    // Update the ExplorerTreeViewWnd
                    AddNetworkNode(addedShellItem);
                    // Collapsing and expanding makes OnBeforeExpand rebuild the children,
                    // including the new node.
                    curNode.Collapse();
                    curNode.Expand();

                }
                catch (FileNotFoundException fex)
                {
                    Console.WriteLine(fex);
                    System.Windows.Forms.MessageBox.Show("Unable to find network path!\n\nPath: [" + networkPath + "]",
                                "Network error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    System.Windows.Forms.MessageBox.Show("Network path not valid!\n\nPath: [" + networkPath + "]",
                                "Network error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    this.Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Interactions of auto-detection of network path
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void networkDiscoveryItem_Click(object sender, EventArgs e)
        {
            // Show warning that the discovery will take some time
            System.Windows.Forms.MessageBox.Show("Network discovery will most likely take a minute or two.\nPlease be patient!",
                                    "Network discovery", MessageBoxButtons.OK, MessageBoxIcon.Information);

            // Set cursor to busy
            this.Cursor = Cursors.WaitCursor;

            // Invoke network discovery operation
            try
            {
                MenuItem menuItem = sender as MenuItem;
                TreeNode curNode = menuItem.Tag as TreeNode;
                ShellItem curShellItem = curNode.Tag as ShellItem;

                // Items from GetSubFolders are added to networkNodes, which skips the hosts that
                // an earlier discovery added.
                if (curShellItem.DisplayName == "Network")
                {
                    foreach (ShellItem shellItem in curShellItem.GetSubFolders())
                    {
                        AddNetworkNode(shellItem);
                    }

                    // Update Network View Node (having new sub child ShellItem)
                    curNode.Collapse();
                    curNode.Expand();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                System.Windows.Forms.MessageBox.Show("Network discovery error!",
                            "Network error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Create treenode by giving a shellnode from shell environment
        /// </summary>
        /// <param name="shNode"></param>
        /// <returns></returns>
        private static TreeNode CreateTreeNode(ShellItem shNode)
        {
            TreeNode resultNode = new TreeNode();

            resultNode.Text = shNode.DisplayName;
            resultNode.ImageIndex = shNode.IconIndex;
            resultNode.SelectedImageIndex = shNode.IconIndex;
            resultNode.Tag = shNode;

            return resultNode;
        }
    }
}
