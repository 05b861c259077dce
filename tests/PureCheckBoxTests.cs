/*
 * Tests PureCheckBox state changes from Space, from clicks and from TriState, counting
 * CheckedChanged raises in a shared field. The box is never shown: its protected key, mouse and
 * paint handlers are called by reflection, and Drawn turns a painted bitmap into a string so that
 * two drawings can be compared.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Zalrator.ExtendedCSharpItems.Controls;

namespace Zalrator.ExtendedCSharpItems.Tests
{
    public class PureCheckBoxTests
    {
        PureCheckBox box = new PureCheckBox();
        /// <summary>
        /// Counts CheckedChanged raises; each test gets a new instance, so it starts at 0.
        /// </summary>
        int changed;

        public PureCheckBoxTests()
        {
            box.CheckedChanged += delegate { changed++; };
        }

        void Space()
        {
            Ui.KeyDown(box, Keys.Space);
            // Both the key-down and the key-up are sent, as a real press would deliver them.
            Ui.Call(box, "OnKeyUp", new KeyEventArgs(Keys.Space));
        }

        void Click(Point up)
        {
            // The press is always at (5, 5) on the box; only the release point varies.
            Ui.Call(box, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Ui.Call(box, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, up.X, up.Y, 0));
        }

        [Fact]
        public void SpaceStepsThroughTheStates()
        {
            Space();
            Assert.Equal(CheckState.Checked, box.CheckState);
            Space();
            Assert.Equal(CheckState.Unchecked, box.CheckState);

            box.TriState = true;
            // With TriState on, Space steps Unchecked, Checked, Indeterminate, back to Unchecked.
            // That makes five changes in all, with the two from the two-state part.
            Space();
            Space();
            Assert.Equal(CheckState.Indeterminate, box.CheckState);
            Space();
            Assert.Equal(CheckState.Unchecked, box.CheckState);
            Assert.Equal(5, changed);
        }

        static string Drawn(PureCheckBox b)
        {
            using (Bitmap bitmap = new Bitmap(21, 21))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                    Ui.Call(b, "OnPaint", new PaintEventArgs(g, new Rectangle(0, 0, 21, 21)));
                // Every pixel of the 21×21 bitmap is joined, row by row, into one comparable
                // string.
                return string.Join(",", Enumerable.Range(0, 21 * 21).Select(i => bitmap.GetPixel(i % 21, i / 21).ToArgb()));
            }
        }

        [Fact]
        public void ClickCountsOnlyWhenReleasedOnTheBox()
        {
            Click(new Point(5, 5));
            Assert.True(box.Checked);
            // A release at x = 50, off the box, does not toggle it.
            Click(new Point(50, 5));
            Assert.True(box.Checked);
            Assert.Equal(1, changed);
            // A release away from the box draws it as it is again.
            Assert.Equal(Drawn(new PureCheckBox { Checked = true }), Drawn(box));
        }

        [Fact]
        public void TriStateOffLeavesIndeterminateForUnchecked()
        {
            // Setting Indeterminate turns TriState on by itself.
            box.CheckState = CheckState.Indeterminate;
            Assert.True(box.TriState);
            box.TriState = false;
            Assert.Equal(CheckState.Unchecked, box.CheckState);
            // Neither change here raised CheckedChanged.
            Assert.Equal(0, changed);
        }
    }
}
