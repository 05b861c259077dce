/*
 * Tests FloatBox's typing filter, its validity and Value, the helpers that shift the decimal
 * point, and the red underline drawn for bad text. Most tests type through Ui.Type, which calls
 * OnKeyPress without showing a form. The underline test shows the box, because it reads pixels
 * back from the screen.
 */
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Zalrator.ExtendedCSharpItems.Controls;

namespace Zalrator.ExtendedCSharpItems.Tests
{
    public class FloatBoxTests
    {
        FloatBox box = new FloatBox();

        /// <summary>
        /// Everything is selected first, so the typed text replaces the whole content.
        /// </summary>
        void Enter(string text)
        {
            box.SelectAll();
            Ui.Type(box, text);
        }

        [Fact]
        public void TypedNumberSetsValueAndValidity()
        {
            int changed = 0;
            box.ValueChanged += delegate { changed++; };
            // The 'x' is refused. ValueChanged is raised 3 times for the six characters that are
            // accepted, so not every keystroke raises it.
            Enter("-1.5e2x");
            Assert.Equal("-1.5e2", box.Text);
            Assert.True(box.IsValid);
            Assert.Equal(-150.0, box.Value);
            Assert.Equal(3, changed);

            Enter("1e");
            Assert.False(box.IsValid);
            // "1e" is not a number, so Value keeps the last valid reading, 1 from "1".
            Assert.Equal(1.0, box.Value);

            // A comma is a point, also where the culture groups digits with it.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // en-US uses the comma to group digits, where a culture parse would read "1,5" as 15;
            // the box still reads 1.5.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            try
            {
                Enter("1,5");
                Assert.Equal(1.5, box.Value);
            }
            finally
            {
                // The old culture is restored so that later code on this thread is unaffected.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        /// <summary>
        /// Copies the bottom pixel row of the box from the screen and looks for pure red. This only
        /// works while the box is visible and uncovered; the pump lets it repaint first.
        /// </summary>
        bool Underlined()
        {
            Ui.Pump(200);
            Rectangle r = box.RectangleToScreen(box.ClientRectangle);
            using (Bitmap b = new Bitmap(r.Width, 1))
            {
                using (Graphics g = Graphics.FromImage(b))
                    g.CopyFromScreen(r.Left, r.Bottom - 1, 0, 0, b.Size);
                for (int x = 0; x < b.Width; x++)
                    if (b.GetPixel(x, 0).ToArgb() == Color.Red.ToArgb())
                        return true;
                return false;
            }
        }

        [Fact]
        public void BadTextIsUnderlined()
        {
            Button other = new Button();
            using (Form f = Ui.Show(box, other))
            {
                box.Width = 200;
                box.Focus();
                // A beginning of the grammar is not underlined while typing, but is on leaving.
                Enter("12e");
                Assert.False(Underlined());
                other.Focus();
                // The underline appears once focus leaves for the other button with "12e" still
                // unfinished.
                Assert.True(Underlined());

                box.Focus();
                Assert.False(Underlined());
                // Text that cannot become a number, unlike the prefix "12e", is underlined while
                // the box still has focus.
                Enter("12-5");
                Assert.True(Underlined());
                Enter("12.5");
                Assert.False(Underlined());
            }
        }

        [Fact]
        public void GetValueMovesThePointRight()
        {
            double v;
            Enter("1.2345");
            // The second argument moves the point right that many places: 1.2345 becomes 123.45,
            // -1.2 becomes -1200 and .5e1 (that is 5) becomes 50.
            Assert.True(box.GetValue(out v, 2));
            Assert.Equal(123.45, v, 10);
            Enter("-1.2");
            Assert.True(box.GetValue(out v, 3));
            Assert.Equal(-1200.0, v);
            Enter(".5e1");
            Assert.True(box.GetValue(out v, 1));
            Assert.Equal(50.0, v);
        }

        [Fact]
        public void GetDecimalsSplitsDigitsAndPoint()
        {
            double v;
            ushort decimals;
            Enter("12.340");
            // 12.340 splits into the digits 1234 and 2 decimals; the trailing zero is dropped,
            // since 1234 / 10^2 is 12.34.
            Assert.True(box.GetDecimals(out v, out decimals));
            Assert.Equal(1234.0, v);
            Assert.Equal(2, decimals);
            Enter("1.5e3");
            // The exponent leaves a whole number, 1500, so no decimals remain.
            Assert.True(box.GetDecimals(out v, out decimals));
            Assert.Equal(1500.0, v);
            Assert.Equal(0, decimals);

            // SetValue does the reverse: 12345 with 2 decimals gives 12345 / 10^2 = 123.45.
            box.SetValue(12345, 2);
            Assert.Equal(123.45, box.Value, 10);
        }

        [Fact]
        public void FloatValueLimitsTheTextToTheSingleRange()
        {
            // The float overload limits valid text to the single-precision range, which 1e39
            // exceeds (its maximum is about 3.4e38). The double overload then accepts the same
            // text.
            box.SetValue(1f);
            Enter("1e39");
            Assert.False(box.IsValid);
            box.SetValue(1.0);
            Enter("1e39");
            Assert.True(box.IsValid);
            Assert.Equal(1e39, box.Value);
        }
    }
}
