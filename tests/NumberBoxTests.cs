/*
 * Tests NumberBox: digit-only typing limited by Max, Value clamped to Min, text mended on leave
 * from Min or Default, and SetMax. The box is never shown; handlers are reached through Ui.Type
 * and reflection calls.
 */
using System.Windows.Forms;
using Xunit;
using Zalrator.ExtendedCSharpItems.Controls;

namespace Zalrator.ExtendedCSharpItems.Tests
{
    public class NumberBoxTests
    {
        NumberBox box = new NumberBox();

        [Fact]
        public void TypedDigitsUpToMaxGetIn()
        {
            int changed = 0;
            box.Max = 500;
            box.ValueChanged += delegate { changed++; };
            Ui.Type(box, "4x2-0");
            // 'x' and '-' are refused, and ValueChanged is raised once for each of the three
            // digits.
            Assert.Equal("420", box.Text);
            Assert.Equal(420u, box.Value);
            Assert.Equal(3, changed);

            Ui.Type(box, "1");
            // "4201" would exceed Max 500, so the digit is refused.
            Assert.Equal("420", box.Text);
        }

        [Fact]
        public void ValueClampsAndLeavingMendsTheText()
        {
            box.Min = 10;
            Ui.Type(box, "5");
            // The text "5" is below Min, so Value reads 10.
            Assert.Equal(10u, box.Value);
            box.Value = 200;
            Assert.Equal("5", box.Text);
            // OnLeave is protected, so it is called by reflection; leaving rewrites the text to
            // "10".
            Ui.Call(box, "OnLeave", System.EventArgs.Empty);
            Assert.Equal("10", box.Text);

            box.Default = 42;
            box.SelectAll();
            Ui.Type(box, "\b");
            // After the text is emptied with a backspace, leaving fills it with Default.
            Ui.Call(box, "OnLeave", System.EventArgs.Empty);
            Assert.Equal("42", box.Text);
        }

        [Fact]
        public void SetMaxBelowMinIsRefusedAndLowersTheValue()
        {
            box.Min = 10;
            box.Value = 90;
            // A Max below Min 10 is refused, and Max keeps 100.
            box.SetMax(5);
            Assert.Equal(100u, box.Max);
            box.SetMax(50);
            // Lowering Max below the value 90 also lowers the value and its text to 50.
            Assert.Equal("50", box.Text);
            Assert.Equal(50u, box.Value);
        }
    }
}
