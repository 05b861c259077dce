/*
 * Checks the order of ColorCombo's entries: the Empty entry first, then Transparent, then at most
 * one user colour, then the standard colours. The tests also check how that user entry comes and
 * goes.
 */
using System.Drawing;
using Xunit;
using Zalrator.ExtendedCSharpItems.Controls;

namespace Zalrator.ExtendedCSharpItems.Tests
{
    public class ColorComboTests
    {
        ColorCombo combo = new ColorCombo();
        int standard;

        public ColorComboTests()
        {
            // xUnit builds a new instance for each test, so this is the count of a fresh combo
            // without any special entry.
            standard = combo.Items.Count;
        }

        [Fact]
        public void SpecialEntriesLeadAndColoursAreChosen()
        {
            combo.EmptyColor = true;
            combo.TransparentColor = true;
            Assert.Equal(standard + 2, combo.Items.Count);
            Assert.Equal("Transparent", ColorCombo.TransparentColorText);

            combo.SelectedColor = Color.Transparent;
            Assert.Equal(1, combo.SelectedIndex);
            combo.SelectedColor = Color.Empty;
            Assert.Equal(0, combo.SelectedIndex);
            combo.SelectedColor = Color.FromArgb(255, 0, 0);
            // Index 3 is the second standard colour, after the two special entries.
            Assert.Equal(3, combo.SelectedIndex);
            Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), combo.SelectedColor.ToArgb());
        }

        [Fact]
        public void OneUserColourIsKeptUntilAStandardOneIsChosen()
        {
            combo.TransparentColor = true;
            Color user = Color.FromArgb(1, 2, 3);
            combo.SelectedColor = user;
            Assert.Equal(1, combo.SelectedIndex);
            Assert.Equal(user.ToArgb(), combo.SelectedColor.ToArgb());
            // A second user colour takes the place of the first, so the count stays at standard +
            // 2.
            combo.SelectedColor = Color.FromArgb(4, 5, 6);
            Assert.Equal(standard + 2, combo.Items.Count);

            // Choosing a standard colour drops the user entry, and blue is the fourth standard
            // colour after Transparent.
            combo.SelectedColor = Color.FromArgb(0, 0, 255);
            Assert.Equal(standard + 1, combo.Items.Count);
            Assert.Equal(1 + 3, combo.SelectedIndex);

            combo.TransparentColor = false;
            Assert.Equal(standard, combo.Items.Count);
            combo.SelectedColor = Color.Black;
            combo.SelectedColor = Color.Transparent;
            Assert.Equal(0, combo.SelectedIndex);
        }
    }
}
