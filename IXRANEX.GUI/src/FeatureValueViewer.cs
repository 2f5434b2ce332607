/*
 * Shows a dictionary of named float matrices as a tree, rebuilt whenever Features is assigned,
 * with one top-level node per key in sorted order. A 1x1 value becomes a single "key: value" node.
 * A row or column vector gets one child per element numbered from 0, and a larger matrix gets one
 * child per cell labelled [row,col]. Each rebuild remembers which top-level nodes were expanded by
 * name and reopens them, and UpdateView moves itself onto the UI thread when called from another
 * thread.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace IXRANEX.GUI
{
    /// <summary>
    /// Used to View Features as a Tree
    /// </summary>
    public class FeatureValueViewer : TreeView
    {
        /// <summary>
        /// Feature Collection
        /// </summary>
        private Dictionary<string, float[,]> features;

        /// <summary>
        /// Set/Get Feature Collection
        /// </summary>
        public Dictionary<string, float[,]> Features
        {
            // Assigning, even null, rebuilds at once; changing the dictionary in place needs an
            // explicit UpdateView.
            set
            {
                features = value;
                UpdateView();
            }
            get { return features; }
        }

        /// <summary>
        /// Updates tree with current collection.
        /// </summary>
        public void UpdateView()
        {
            if (IsDisposed)
                return;

            if (this.InvokeRequired)
            {
                // Invoke blocks until the rebuild has run on the control's thread.
                this.Invoke(new MethodInvoker(UpdateView));
                return;
            }

            // Node names equal feature keys, so the expansion state survives the Clear below by
            // name.
            List<string> expanded = new List<string>();
            foreach (TreeNode node in this.Nodes)
            {
                if (node.IsExpanded)
                    expanded.Add(node.Name);
            }

            Nodes.Clear();
            if (features != null)
            {
                string[] keys = new string[features.Count];
                features.Keys.CopyTo(keys, 0);
                // Sorting gives a stable alphabetical order regardless of dictionary order.
                Array.Sort(keys);
                foreach (string key in keys)
                {
                    float[,] val = features[key];
                    // LongLength counts all elements, so 1 means a 1x1 matrix; an empty matrix
                    // goes to the array branch and gets no children.
                    if (val.LongLength == 1)
                    {
                        // Not an array
                        Nodes.Add(key, string.Format("{0}: {1}", key, val[0,0]));
                    }
                    else
                    {
                        // Array!
                        var featureNode = this.Nodes.Add(key, key);
                        if (val.GetLength(0) == 1 || val.GetLength(1) == 1)
                        {
                            // Single Array/Vector
                            int i = 0;
                            // foreach over a rectangular array walks row by row, so a 1xN or Nx1
                            // vector is numbered 0..N-1 in order.
                            foreach (float item in val)
                            {
                                featureNode.Nodes.Add(string.Format("[{0}]: {1}", i, item));
                                i++;
                            }
                        }
                        else
                        {
                            // 2D Array/Matrix
                            for (int r = 0; r < val.GetLength(0); r++)
                            {
                                for (int c = 0; c < val.GetLength(1); c++)
                                {
                                    featureNode.Nodes.Add(string.Format("[{0},{1}]: {2}", r, c, val[r, c]));
                                }
                            }
                        }
                        // Only array nodes are reopened, since scalar nodes have no children.
                        if (expanded.Contains(key))
                            Nodes[key].Expand();
                    }
                }
            }
        }
    }
}
