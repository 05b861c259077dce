using System;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace Zalrator.ExtendedCSharpItems.Controls
{
    /// <summary>
    /// Represents a tree node combined by nodes, items and column items for a single-column or multi-column TreeView.
    /// </summary>
    public class TreeNodeExt : TreeNode
    {
        /// <summary>
        /// Typed wrapper over base.Nodes; both views refer to the same underlying child list.
        /// </summary>
        internal TreeNodeExtCollection nodes;
        internal bool selected;
    
        
        /// <summary>
        /// Empty constructor for TreeNodeExt.
        /// </summary>
        public TreeNodeExt() : base()
        {
            nodes = new TreeNodeExtCollection(base.Nodes);
            selected = false;
        }

        /// <summary>
        /// Constructor with initial text.
        /// </summary>
        /// <param name="text">string text.</param>
        public TreeNodeExt(string text) : base(text)
        {
            nodes = new TreeNodeExtCollection(base.Nodes);
            selected = false;
        }

        /// <summary>
        /// Constructor with initial text and array of TreeNodeExt items.
        /// </summary>
        /// <param name="text">string text</param>
        /// <param name="children">children TreeNodeExt array</param>
        public TreeNodeExt(string text, TreeNodeExt[] children) : base(text)
        {
            nodes = new TreeNodeExtCollection(base.Nodes);
            selected = false;
            foreach (TreeNodeExt item in children)
                 nodes.Add(item);
        }

        /// <summary>
        /// Constructor with initial text and image and selected image indexes.
        /// </summary>
        /// <param name="text">string text</param>
        /// <param name="imageIndex">image index</param>
        /// <param name="selectedImageIndex">selected image index</param>
        public TreeNodeExt(string text, int imageIndex, int selectedImageIndex) : base(text, imageIndex, selectedImageIndex)
        {
            nodes = new TreeNodeExtCollection(base.Nodes);
            selected = false;
        }

        /// <summary>
        /// Constructor with initial text, image and selected image indexes and array of TreeNode children items.
        /// </summary>
        /// <param name="text">string text</param>
        /// <param name="imageIndex">image index</param>
        /// <param name="selectedImageIndex">selected image index</param>
        /// <param name="children">children TreeNodeExt array</param>
        public TreeNodeExt(string text, int imageIndex, int selectedImageIndex, TreeNode[] children) : base(text, imageIndex, selectedImageIndex)
        {
            nodes = new TreeNodeExtCollection(base.Nodes);
            selected = false;
            foreach (TreeNode item in children)
            {
                // A direct cast, so any child that is not a TreeNodeExt throws
                // InvalidCastException.
                nodes.Add((TreeNodeExt)item);
            }
        }

        /// <summary>
        /// Gets the collection of child tree nodes.
        /// </summary>
        public new TreeNodeExtCollection Nodes
        {
            get
            {
                return nodes;
            }
        }

        /// <summary>
        /// Gets the first child tree node in the tree node collection.
        /// </summary>
        [Browsable(false)]
        public new TreeNodeExt FirstNode
        {
            get
            {
                // The base node may be a plain TreeNode, in which case these typed accessors
                // return null.
                return base.FirstNode as TreeNodeExt;
            }
        }

        /// <summary>
        /// Gets the last child tree node.
        /// </summary>
        [Browsable(false)]
        public new TreeNodeExt LastNode
        {
            get
            {
                return base.LastNode as TreeNodeExt;
            }
        }

        /// <summary>
        /// Gets the next sibling tree node.
        /// </summary>
        [Browsable(false)]
        public new TreeNodeExt NextNode
        {
            get
            {
                return base.NextNode as TreeNodeExt;
            }
        }

        /// <summary>
        /// Gets the next visible tree node.
        /// </summary>
        [Browsable(false)]
        public new TreeNodeExt NextVisibleNode
        {
            get
            {
                return base.NextVisibleNode as TreeNodeExt;
            }
        }

        /// <summary>
        /// Gets the parent tree node of the current tree node.
        /// Returns parent TreeNodeExt if this node is a child of any, otherwise returns null.
        /// </summary>
        [Browsable(false)]
        public new TreeNodeExt Parent
        {
            get
            {
                return base.Parent as TreeNodeExt;
            }
        }

        /// <summary>
        /// Gets the previous sibling tree node.
        /// </summary>
        [Browsable(false)]
        public new TreeNodeExt PrevNode
        {
            get
            {
                return base.PrevNode as TreeNodeExt;
            }
        }

        /// <summary>
        /// Gets the previous visible tree node.
        /// </summary>
        [Browsable(false)]
        public new TreeNodeExt PrevVisibleNode
        {
            get
            {
                return base.PrevVisibleNode as TreeNodeExt;
            }
        }

        /// <summary>
        /// Retrieves the parent ExtTreeView control.
        /// </summary>
        [Browsable(false)]
        public new TreeViewExt TreeView
        {
            get
            {
                return base.TreeView as TreeViewExt;
            }
        }

        /// <summary>
        /// Get an information if a node is selected.
        /// During editing, selection state is not changed.
        /// </summary>
        public new bool IsSelected
        {
            get
            {
                return selected;
            }
        }
    }

    /// <summary>
    /// Represents the collection of selected tree nodes in an extended TreeView control.
    /// Read-only collection. Clear selection via TreeView.ClearSelected() method.
    /// </summary>
    public class TreeNodeExtSelectedCollection : IEnumerable<TreeNodeExt>
    {
        /// <summary>
        /// Filled only through the internal Add, so callers outside the assembly cannot change it.
        /// </summary>
        private List<TreeNodeExt> col;

        internal TreeNodeExtSelectedCollection()
        {
            col = new List<TreeNodeExt>();
        }

        internal void Add(TreeNodeExt node)
        {
            col.Add(node);
        }

        /// <summary>
        /// Gets the number of selected tree nodes in the tree node collection.
        /// </summary>
        public int Count
        {
            get
            {
                return col.Count;
            }
        }

        /// <summary>
        /// Gets the tree node with the specified index.
        /// </summary>
        public TreeNodeExt this[int i]
        {
            get
            {

                return col[i];
            }
        }

        /// <summary>
        /// Gets an enumerator that can iterate through the selected nodes in the collection.
        /// </summary>
        /// <returns>Typed enumerator of TreeNodeExt.</returns>
        public IEnumerator<TreeNodeExt> GetEnumerator()
        {
            return col.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return col.GetEnumerator();
        }
    }

    /// <summary>
    /// Represents a collection of TreeNodeExt objects.
    /// </summary>
    public class TreeNodeExtCollection : IEnumerable<TreeNodeExt>
    {
        internal TreeNodeExtCollection(TreeNodeCollection pcol)
        {
            parentcol = pcol;
        }

        /// <summary>
        /// Destructor avoids unclear collections (not good from WinForms 2.0).
        /// </summary>
        ~TreeNodeExtCollection()
        {
            // The finalizer clears the underlying nodes; Clear swallows every exception, so this
            // never throws from the finalizer thread.
            Clear();
        }

        /// <summary>
        /// Adds a new tree node at the end of the collection.
        /// </summary>
        /// <param name="node">TreeNodeExt to add</param>
        public void Add(TreeNodeExt node)
        {
            parentcol.Add(node);
        }

        /// <summary>
        /// Clears the collection of tree nodes.
        /// </summary>
        public void Clear()
        {
            // All exceptions are swallowed, so a failed Clear can leave nodes and selection partly
            // in place without notice.
            try
            {
                if (parentcol.Count > 0)
                {
                    // during removing selection of nodes simple iterate the list is impossible (selection removing).
                    // so we use special method of TreeViewExt class
                    TreeViewExt t = parentcol[0].TreeView as TreeViewExt;
                    if (t != null)
                        t.clearSelected(this, null);

                    // remove all nodes
                    parentcol.Clear();
                }
            }
            catch
            {
            }
        }

        internal TreeNodeCollection parentcol;

        /// <summary>
        /// Gets the number of tree nodes in the tree node collection.
        /// </summary>
        public int Count
        {
            get
            {
                return parentcol.Count;
            }
        }

        /// <summary>
        /// Gets the tree node with the specified index. Returns null if the tree node is removed.
        /// </summary>
        public TreeNodeExt this[int i]
        {
            get
            {
                return parentcol[i] as TreeNodeExt;
            }
        }

        /// <summary>
        /// Inserts a TreeNodeExt at the specific position.
        /// </summary>
        /// <param name="index">new position</param>
        /// <param name="node">TreeNodeExt to insert</param>
        public void InsertAt(int index, TreeNodeExt node)
        {
            // An index at or past the end appends, so any large index is accepted; a negative one
            // is passed on to Insert.
            if (index >= parentcol.Count)
                parentcol.Add(node);
            else
                parentcol.Insert(index, node);
        }

        /// <summary>
        /// Move TreeNodeExt to another position in same collection.
        /// </summary>
        /// <param name="from">move from</param>
        /// <param name="to">move to</param>
        public void MoveTo(int from, int to)
        {
            if (from < 0)
                throw new ArgumentException("Out of collection index.", "from");
            if (to < 0)
                throw new ArgumentException("Out of collection index.", "to");
            if (from >= parentcol.Count)
                throw new ArgumentException("Out of collection index.", "from");
            if (to >= parentcol.Count)
                throw new ArgumentException("Out of collection index.", "to");

            if (from == to)
                return;

            TreeNodeExt n = parentcol[from] as TreeNodeExt;
            if (n.TreeView == null)
                throw new InvalidOperationException("Node hasn't got parent TreeView.");
            // Removing the node can move focus, so the focused node is noted first, but only if it
            // lies in the moved branch.
            TreeNodeExt n_focus = n.TreeView.FocusedNode;
            if (n_focus != null)
            {
                if (!isNodeInTree(n, n_focus))
                    n_focus = null;
            }
            // The node is removed at from and inserted at to, so it ends at index to. Example:
            // from 1 to 4 removes index 1 and reinserts at 4, the last place of five.
            parentcol.RemoveAt(from);
            parentcol.Insert(to, n);
            // Focus is restored after the reinsert, once the node is back in the tree.
            if (n_focus != null)
                n.TreeView.restoreFocus(n_focus);
        }

        /// <summary>
        /// Removes the tree node at the specified index.
        /// </summary>
        /// <param name="index">index of tree node to remove</param>
        public void RemoveAt(int index)
        {
            TreeNodeExt n = parentcol[index] as TreeNodeExt;
            TreeViewExt view = n.TreeView;
            if (view != null)
            {
                // clear selection in this branch if needed
                view.clearSelected(n);
            }
            parentcol.RemoveAt(index);
        }

        public IEnumerator<TreeNodeExt> GetEnumerator()
        {
            // The children are copied into a new list, so the caller may change the collection
            // while enumerating.
            List<TreeNodeExt> l = new List<TreeNodeExt>(parentcol.Count);
            // The foreach casts every item, so a plain TreeNode child throws instead of being
            // skipped; the null check only drops null items.
            foreach(TreeNodeExt it in parentcol)
            {
                if(it != null)
                    l.Add(it);
            }
            return l.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            // The untyped enumerator walks the live base collection with no copy and no filtering.
            return parentcol.GetEnumerator();
        }

        /// <summary>
        /// Depth-first check whether node is root or any of its descendants.
        /// </summary>
        internal bool isNodeInTree(TreeNodeExt root, TreeNodeExt node)
        {
            if (root.Equals(node))
                return true;

            if (root.Nodes.Count < 1)
                return false;

            foreach (TreeNodeExt it in root.Nodes)
            {
                if (isNodeInTree(it, node))
                    return true;
            }

            return false;
        }
    }
}
