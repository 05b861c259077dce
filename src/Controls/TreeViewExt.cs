using System.Drawing;
using System.Windows.Forms;

namespace Zalrator.ExtendedCSharpItems.Controls
{
    /// <summary>
    /// Represents a TreeView of TreeNodeExt nodes in which several nodes can be selected.
    /// The selection lives in the nodes; the focused node is the base TreeView's SelectedNode.
    /// </summary>
    public class TreeViewExt : TreeView
    {
        /// <summary>
        /// Typed wrapper over base.Nodes, kept for the life of the view like TreeNodeExt.nodes.
        /// </summary>
        private TreeNodeExtCollection nodes;

        /// <summary>
        /// Set while a node's label is edited; the selection does not change meanwhile.
        /// </summary>
        private bool editing;

        /// <summary>
        /// Empty constructor for TreeViewExt.
        /// </summary>
        public TreeViewExt() : base()
        {
            nodes = new TreeNodeExtCollection(base.Nodes);
            editing = false;
            // The text of every node is drawn here, in the colours of its selection.
            DrawMode = TreeViewDrawMode.OwnerDrawText;
        }

        /// <summary>
        /// Gets the collection of root tree nodes.
        /// </summary>
        public new TreeNodeExtCollection Nodes
        {
            get
            {
                return nodes;
            }
        }

        /// <summary>
        /// Gets the node that has the focus, or null.
        /// </summary>
        public TreeNodeExt FocusedNode
        {
            get
            {
                return base.SelectedNode as TreeNodeExt;
            }
        }

        /// <summary>
        /// Gets the selected nodes in tree order. The collection is filled when asked for.
        /// </summary>
        public TreeNodeExtSelectedCollection SelectedNodes
        {
            get
            {
                TreeNodeExtSelectedCollection col = new TreeNodeExtSelectedCollection();
                addSelected(nodes, col);
                return col;
            }
        }

        /// <summary>
        /// Clears the whole selection.
        /// </summary>
        public void ClearSelected()
        {
            clearSelected(nodes, null);
        }

        /// <summary>
        /// Gives the node the focus again without changing which nodes are selected.
        /// </summary>
        internal void restoreFocus(TreeNodeExt node)
        {
            // Only a user's click or key changes the selection, so setting the focus here does not.
            base.SelectedNode = node;
        }

        /// <summary>
        /// Clears the selection of every node in the collection and below it, except keep.
        /// </summary>
        /// <param name="nodes">nodes to clear</param>
        /// <param name="keep">node left as it is, or null</param>
        internal void clearSelected(TreeNodeExtCollection nodes, TreeNodeExt keep)
        {
            foreach (TreeNodeExt n in nodes)
                clearBranch(n, keep);
            Invalidate();
        }

        /// <summary>
        /// Clears the selection of the node and its branch.
        /// </summary>
        internal void clearSelected(TreeNodeExt node)
        {
            clearBranch(node, null);
            Invalidate();
        }

        private void clearBranch(TreeNodeExt node, TreeNodeExt keep)
        {
            if (node != keep)
                node.selected = false;
            foreach (TreeNodeExt n in node.Nodes)
                clearBranch(n, keep);
        }

        private void addSelected(TreeNodeExtCollection nodes, TreeNodeExtSelectedCollection col)
        {
            foreach (TreeNodeExt n in nodes)
            {
                if (n.selected)
                    col.Add(n);
                addSelected(n.Nodes, col);
            }
        }

        /// <summary>
        /// Makes the node the only selected one.
        /// </summary>
        private void selectOnly(TreeNodeExt node)
        {
            clearSelected(nodes, node);
            node.selected = true;
        }

        /// <summary>
        /// A click on a node's label selects that node alone; with Ctrl it turns that node's
        /// selection over and leaves the others as they are.
        /// </summary>
        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            TreeNodeExt n = e.Node as TreeNodeExt;
            if (n != null && !editing && e.Button == MouseButtons.Left && n.Bounds.Contains(e.X, e.Y))
            {
                if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                {
                    n.selected = !n.selected;
                    Invalidate();
                }
                else
                    selectOnly(n);
            }
            base.OnNodeMouseClick(e);
        }

        /// <summary>
        /// Moving the focus with the keys selects the newly focused node alone.
        /// </summary>
        protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
        {
            // The action is read here: Mono reports a keyboard move as Unknown in AfterSelect.
            base.OnBeforeSelect(e);
            TreeNodeExt n = e.Node as TreeNodeExt;
            if (n != null && !e.Cancel && !editing && e.Action == TreeViewAction.ByKeyboard)
                selectOnly(n);
        }

        protected override void OnBeforeLabelEdit(NodeLabelEditEventArgs e)
        {
            base.OnBeforeLabelEdit(e);
            editing = !e.CancelEdit;
        }

        protected override void OnAfterLabelEdit(NodeLabelEditEventArgs e)
        {
            editing = false;
            base.OnAfterLabelEdit(e);
        }

        /// <summary>
        /// Selected nodes are drawn in the highlight colours, the others in the tree's own.
        /// </summary>
        protected override void OnDrawNode(DrawTreeNodeEventArgs e)
        {
            TreeNodeExt n = e.Node as TreeNodeExt;
            bool sel = n != null && n.selected;
            using (Brush back = new SolidBrush(sel ? SystemColors.Highlight : BackColor))
                e.Graphics.FillRectangle(back, e.Bounds);
            TextRenderer.DrawText(e.Graphics, e.Node.Text, e.Node.NodeFont ?? Font, e.Bounds,
                sel ? SystemColors.HighlightText : ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix);
            if (e.Node == base.SelectedNode && Focused)
                ControlPaint.DrawFocusRectangle(e.Graphics, e.Bounds);
            base.OnDrawNode(e);
        }
    }
}
