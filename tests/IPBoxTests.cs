/*
 * Tests IPBox, a control of four part text boxes whose packed uint Value has the first part in the
 * top byte. The tests check how parts are typed and refused, how arrow keys and '.' move between
 * them, and how the Mask property reads and writes a prefix length. Typing and keys go straight to
 * the parts' handlers on a shown form.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Zalrator.ExtendedCSharpItems.Controls;

namespace Zalrator.ExtendedCSharpItems.Tests
{
    public class IPBoxTests
    {
        IPBox box = new IPBox();

        TextBox[] Parts()
        {
            // Parts are ordered by their Left position, which gives left-to-right order whatever
            // the order of the Controls collection.
            return box.Controls.OfType<TextBox>().OrderBy(t => t.Left).ToArray();
        }

        void TypeFocused(string text)
        {
            // Each character goes to the part focused at that moment, so a '.' that moves focus
            // also redirects the following digits.
            foreach (char ch in text)
                Ui.Type(Parts().Single(t => t.Focused), ch.ToString());
        }

        [Fact]
        public void TypedPartsMakeTheValueAndDotMovesOn()
        {
            using (Form f = Ui.Show(box))
            {
                Parts()[0].Focus();
                TypeFocused("192.168.1.10");
                Assert.Equal(new[] { "192", "168", "1", "10" }, Parts().Select(t => t.Text));
                Assert.Equal(0xC0A8010Au, box.Value);

                // A part over 255 and a letter are refused.
                Parts()[3].SelectAll();
                // The 'a' is refused, and "256" would exceed 255, so the '6' is refused too.
                TypeFocused("25a6");
                Assert.Equal("25", Parts()[3].Text);

                box.Value = 0x0A000001;
                Assert.Equal(new[] { "10", "0", "0", "1" }, Parts().Select(t => t.Text));

                // Enter on an emptied part hands the host a value it can read.
                uint read = 1;
                box.KeyDown += delegate { read = box.Value; };
                Parts()[0].Text = "";
                Ui.KeyDown(Parts()[0], Keys.Enter);
                Assert.Equal(1u, read);
            }
        }

        [Fact]
        public void ArrowsMoveBetweenPartsOnlyAtTheirEdges()
        {
            using (Form f = Ui.Show(box))
            {
                TextBox[] p = Parts();
                p[1].Focus();
                p[1].Select(0, 0);
                // With the caret at the start, Right stays inside the part; only at the text's end
                // does it move to the next part.
                Ui.KeyDown(p[1], Keys.Right);
                Assert.True(p[1].Focused);
                p[1].Select(p[1].Text.Length, 0);
                Ui.KeyDown(p[1], Keys.Right);
                Assert.True(p[2].Focused);
                Ui.KeyDown(p[2], Keys.Left);
                Assert.True(p[1].Focused);
            }
        }

        [Fact]
        public void MaskIsAPrefixLengthBothWays()
        {
            using (Form f = Ui.Show(box))
            {
                box.Mask = 20;
                // A prefix length of 20 means 20 leading one bits, 255.255.240.0. A value over 32
                // is stored as 32.
                Assert.Equal(new[] { "255", "255", "240", "0" }, Parts().Select(t => t.Text));
                Assert.Equal(20, box.Mask);
                box.Mask = 40;
                Assert.Equal(32, box.Mask);

                box.Value = 0xFF00FF00;
                Assert.Equal(-1, box.Mask);
                Assert.True(Parts()[2].Focused);
                box.Value = 0xFFF00000 | 0x0000F000;
                Assert.Equal(-1, box.Mask);
            }
        }
    }
}
