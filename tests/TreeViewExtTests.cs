/*
 * Tests TreeViewExt's multi-selection: plain clicks and Ctrl clicks, arrow keys, highlighted
 * drawing, dropping selected nodes that are removed, and keeping focus and selection through
 * MoveTo. Each test shows a two-branch tree, Fruit and Vegetables with two leaves each, and drives
 * it with real pointer and key input or direct OnDrawNode calls. SelectedNodes is read back as
 * texts by Selected.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Zalrator.ExtendedCSharpItems.Controls;

namespace Zalrator.ExtendedCSharpItems.Tests
{
    public class TreeViewExtTests
    {
        TreeViewExt tree = new TreeViewExt();
        TreeNodeExt apple = new TreeNodeExt("Apple"), pear = new TreeNodeExt("Pear");
        TreeNodeExt carrot = new TreeNodeExt("Carrot"), leek = new TreeNodeExt("Leek");
        TreeNodeExt fruit, vegetables;

        public TreeViewExtTests()
        {
            fruit = new TreeNodeExt("Fruit", new TreeNodeExt[] { apple, pear });
            vegetables = new TreeNodeExt("Vegetables", new TreeNodeExt[] { carrot, leek });
            tree.Nodes.Add(fruit);
            tree.Nodes.Add(vegetables);
            tree.Size = new Size(200, 200);
            // ExpandAll gives the child nodes visible bounds, which the click helpers need.
            tree.ExpandAll();
        }

        string At(TreeNodeExt node)
        {
            // The point is 5 px inside the node's left edge, at half its height.
            return Ui.At(tree, new Point(node.Bounds.X + 5, node.Bounds.Y + node.Bounds.Height / 2));
        }

        void Click(TreeNodeExt node)
        {
            Ui.X(At(node) + " click 1");
        }

        string[] Selected()
        {
            // The selection is read in tree order, not in the order the nodes were clicked.
            return tree.SelectedNodes.Select(n => n.Text).ToArray();
        }

        [Fact]
        public void ClickAndCtrlClickSelectNodesInTreeOrder()
        {
            using (Form f = Ui.Show(tree))
            {
                Click(carrot);
                Ui.CtrlClick(At(apple));
                Assert.True(apple.IsSelected && carrot.IsSelected);
                // Apple was added after Carrot but is listed first, because it comes first in the
                // tree.
                Assert.Equal(new[] { "Apple", "Carrot" }, Selected());

                Click(leek);
                // A plain click replaces the whole selection.
                Assert.Equal(new[] { "Leek" }, Selected());

                Ui.CtrlClick(At(leek));
                // A Ctrl click on the only selected node deselects it.
                Assert.Empty(Selected());
            }
        }

        [Fact]
        public void SelectedNodesAreDrawnHighlighted()
        {
            using (Form f = Ui.Show(tree))
            using (Bitmap b = new Bitmap(200, 40))
            using (Graphics g = Graphics.FromImage(b))
            {
                Click(apple);
                // Each node is painted into its own strip of the bitmap; the pixel at x = 95 of
                // each strip shows the fill colour.
                Call(g, apple, new Rectangle(0, 0, 100, 20));
                Call(g, pear, new Rectangle(0, 20, 100, 20));
                Assert.Equal(SystemColors.Highlight.ToArgb(), b.GetPixel(95, 2).ToArgb());
                Assert.Equal(tree.BackColor.ToArgb(), b.GetPixel(95, 22).ToArgb());
            }
        }

        void Call(Graphics g, TreeNodeExt node, Rectangle r)
        {
            Ui.Call(tree, "OnDrawNode", new DrawTreeNodeEventArgs(g, node, r, TreeNodeStates.Default));
        }

        [Fact]
        public void ArrowKeySelectsTheFocusedNodeAlone()
        {
            using (Form f = Ui.Show(tree))
            {
                Click(apple);
                Ui.CtrlClick(At(carrot));
                Ui.X("key Down");
                Assert.Same(leek, tree.FocusedNode);
                // Down moves the focus from Apple to the next visible node, Leek, and selects it
                // alone, dropping Carrot.
                Assert.Equal(new[] { "Leek" }, Selected());
            }
        }

        [Fact]
        public void RemovingAndClearingDropTheSelection()
        {
            using (Form f = Ui.Show(tree))
            {
                // The selected field is set directly, which marks nodes without clicking them.
                apple.selected = carrot.selected = leek.selected = true;
                // Removing Carrot's node from Vegetables clears its IsSelected and drops it from
                // SelectedNodes.
                tree.Nodes[1].Nodes.RemoveAt(0);
                Assert.False(carrot.IsSelected);
                Assert.Equal(new[] { "Apple", "Leek" }, Selected());

                // Removing the Vegetables branch also drops its selected child, Leek.
                tree.Nodes.RemoveAt(1);
                Assert.Equal(new[] { "Apple" }, Selected());

                // Clear on Fruit's children deselects Apple as well.
                tree.Nodes[0].Nodes.Clear();
                Assert.False(apple.IsSelected);
                Assert.Empty(Selected());

                fruit.selected = true;
                tree.ClearSelected();
                Assert.Empty(Selected());
            }
        }

        [Fact]
        public void MoveToKeepsTheFocusAndTheSelection()
        {
            using (Form f = Ui.Show(tree))
            {
                Click(leek);
                apple.selected = true;
                // Moving the node at index 1 to index 0 keeps Leek focused and both nodes
                // selected, now listed in the new tree order.
                tree.Nodes.MoveTo(1, 0);
                Assert.Same(vegetables, tree.Nodes[0]);
                Assert.Same(leek, tree.FocusedNode);
                Assert.Equal(new[] { "Leek", "Apple" }, Selected());

                // Carrot moves from index 0 to 1, behind Leek.
                tree.Nodes[0].Nodes.MoveTo(0, 1);
                Assert.Same(carrot, vegetables.Nodes[1]);
            }
        }
    }
}
