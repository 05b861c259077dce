/*
 * Tests ExtGrid's cell editors, error tooltip and header-click sorting on a grid that is really
 * shown on a form. The constructor builds three rows over five typed columns and a BeginCellEdit
 * handler that picks an editor by column index. Tests open editors through BeginEdit, real F2 and
 * double-click input, or direct handler calls, then check cell values, open editor controls and
 * row order. Edit opens an editor and asserts it has focus, ErrorShown captures tooltip text, and
 * Order reads the row order.
 */
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Zalrator.ExtendedCSharpItems.ExtGrid;

namespace Zalrator.ExtendedCSharpItems.Tests
{
    public class ExtGridTests
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so every test starts from these three
        /// rows and the one BeginCellEdit handler.
        /// </summary>
        ExtGrid.ExtGrid grid = new ExtGrid.ExtGrid();

        public ExtGridTests()
        {
            grid.Size = new Size(560, 200);
            // The same string serves as column name and header text; Rows.Add below takes its
            // values by position in this order.
            foreach (string name in new[] { "Text", "Number", "Float", "IP", "Bool" })
                grid.Columns.Add(name, name);
            // Values are added with their own CLR types (uint, double, bool) and the editors below
            // unbox them with those types; an int literal here would make the (uint) cast throw
            // InvalidCastException.
            grid.Rows.Add("beta", 20u, 2.5, 0xC0A80001u, true);
            grid.Rows.Add("alpha", 100u, 2.0, 0x0A000001u, false);
            grid.Rows.Add("alpha", 3u, 1.0, 0x7F000001u, true);
            // Column 0 leaves Editor unset; the F2 test shows the grid then opens its own
            // ExtGridTextEditor.
            grid.BeginCellEdit += delegate(object sender, ExtGridEditEventArgs e)
            {
                object v = e.Cell.Value;
                switch (e.Cell.ColumnIndex)
                {
                    case 1: e.Editor = new ExtGridNumberEditor(grid, 0, (uint)v, 1000); break;
                    // This message is the text the invalid-float test expects the error tooltip to
                    // draw.
                    case 2: e.Editor = new ExtGridFloatEditor(grid, (double)v) { InvalidErrorMessage = "Not a number" }; break;
                    case 3: e.Editor = new ExtGridIPEditor(grid, (uint)v); break;
                    // This editor gets only the value and no grid; the tests show that it adds no
                    // control and turns the boolean over as soon as the edit begins.
                    case 4: e.Editor = new ExtGridCheckboxVirtualEditor(v); break;
                }
            };
        }

        /// <summary>
        /// Single() makes the test fail unless exactly one editor of type T has been added to the
        /// grid. The focus check matters because later typing and keys go to the focused control.
        /// </summary>
        T Edit<T>(int column, int row) where T : Control
        {
            grid.CurrentCell = grid[column, row];
            Assert.True(grid.BeginEdit(true));
            T editor = grid.Controls.OfType<T>().Single();
            Assert.True(editor.ContainsFocus);
            return editor;
        }

        /// <summary>Collects the texts that the grid's error tooltip draws.</summary>
        string ErrorShown(System.Action act)
        {
            // The tooltip is a private field read by reflection; if it is renamed, GetField
            // returns null and GetValue throws NullReferenceException.
            ToolTip tip = (ToolTip)typeof(ExtGrid.ExtGrid).GetField("errorTip", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(grid);
            string shown = null;
            // Each Draw overwrites the captured text, so the last one drawn wins. The result stays
            // null if nothing is drawn during the pump.
            tip.Draw += delegate(object sender, DrawToolTipEventArgs e) { shown = e.ToolTipText; };
            act();
            // The tooltip only shows and draws while messages are processed, which is why act
            // alone is not enough.
            Ui.Pump(300);
            return shown;
        }

        string[] Order()
        {
            // The new-row placeholder is skipped, and each row becomes "text/number", for example
            // "beta/20".
            return grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => r.Cells[0].Value + "/" + r.Cells[1].Value).ToArray();
        }

        [Fact]
        public void F2OpensTheTextEditorEnterWritesEscapeKeeps()
        {
            using (Form f = Ui.Show(grid))
            {
                grid.CurrentCell = grid[0, 0];
                // xdotool sends keys to whatever has focus, so the grid must hold focus before F2.
                grid.Focus();
                Ui.X("key F2");
                Assert.True(grid.Controls.OfType<ExtGridTextEditor>().Single().Focused);
                Ui.X("type gamma");
                Ui.X("key Return");
                Assert.Equal("gamma", grid[0, 0].Value);
                Assert.Empty(grid.Controls.OfType<ExtGridTextEditor>());

                Ui.X("key F2");
                Ui.X("type delta");
                // Escape drops the typed "delta" and closes the editor. The cell keeps "gamma" and
                // stays current.
                Ui.X("key Escape");
                Assert.Equal("gamma", grid[0, 0].Value);
                Assert.Empty(grid.Controls.OfType<ExtGridTextEditor>());
                Assert.Same(grid[0, 0], grid.CurrentCell);
            }
        }

        void DoubleClick(int column, int row)
        {
            Rectangle r = grid.GetCellDisplayRectangle(column, row, false);
            // Two clicks 80 ms apart, 5 px inside the cell's top-left corner, make up the double
            // click.
            Ui.X(Ui.At(grid, new Point(r.X + 5, r.Y + 5)) + " click --repeat 2 --delay 80 1");
        }

        [Fact]
        public void DoubleClickOpensTheEditor()
        {
            using (Form f = Ui.Show(grid))
            {
                // The virtual editor turns the boolean over once, not once for each click.
                DoubleClick(4, 1);
                // Row 1's Bool starts false. One flip gives true; a flip for each of the two
                // clicks would leave it false.
                Assert.Equal(true, grid[4, 1].Value);

                DoubleClick(0, 2);
                // The text editor opens holding the cell's current text.
                Assert.Equal("alpha", grid.Controls.OfType<ExtGridTextEditor>().Single().Text);
            }
        }

        [Fact]
        public void EditorsChosenInBeginCellEditWriteTheirTypes()
        {
            using (Form f = Ui.Show(grid))
            {
                ExtGridNumberEditor number = Edit<ExtGridNumberEditor>(1, 0);
                // SelectAll makes the typed text replace the old value instead of being inserted
                // into it.
                number.SelectAll();
                Ui.Type(number, "42");
                Ui.KeyDown(number, Keys.Return);
                // The cell now holds a uint, not the typed string.
                Assert.Equal(42u, grid[1, 0].Value);

                ExtGridFloatEditor real = Edit<ExtGridFloatEditor>(2, 0);
                real.SelectAll();
                Ui.Type(real, "0.75");
                Ui.KeyDown(real, Keys.Return);
                Assert.Equal(0.75, grid[2, 0].Value);

                // The parts are typed in turn; '.' moves the focus to the next part.
                ExtGridIPEditor ip = Edit<ExtGridIPEditor>(3, 0);
                // Each character goes to whichever part has focus at that moment. The short pump
                // lets a '.' move the focus before the next digit.
                foreach (char ch in "10.1.2.3")
                {
                    Ui.Type(ip.Controls.OfType<TextBox>().Single(t => t.Focused), ch.ToString());
                    Ui.Pump(30);
                }
                // The dots moved focus between parts without closing the editor or replacing it.
                Assert.Same(ip, grid.Controls.OfType<ExtGridIPEditor>().Single());
                Ui.KeyDown(ip.Controls.OfType<TextBox>().Single(t => t.Focused), Keys.Return);
                Assert.Equal(0x0A010203u, grid[3, 0].Value);

                // The virtual editor shows nothing and turns the boolean over at once.
                grid.CurrentCell = grid[4, 0];
                // BeginEdit reports success even though no control is shown. Row 0's Bool goes
                // from true to false at once.
                Assert.True(grid.BeginEdit(true));
                Assert.Equal(false, grid[4, 0].Value);
                // TextBoxBase covers every text-based editor, so none of them was opened.
                Assert.Empty(grid.Controls.OfType<TextBoxBase>());
            }
        }

        [Fact]
        public void CancelledEditShowsItsMessage()
        {
            using (Form f = Ui.Show(grid))
            {
                // This handler is added after the constructor's, so it runs second and cancels the
                // edit whatever editor the first one chose.
                grid.BeginCellEdit += delegate(object sender, ExtGridEditEventArgs e)
                {
                    e.Cancel = true;
                    e.CancelMessage = "Locked";
                };
                grid.CurrentCell = grid[0, 1];
                // The cancelled BeginEdit returns false, and CancelMessage is what the error
                // tooltip draws.
                string shown = ErrorShown(() => Assert.False(grid.BeginEdit(true)));
                Assert.Equal("Locked", shown);
                Assert.Empty(grid.Controls.OfType<ExtGridTextEditor>());
            }
        }

        [Fact]
        public void InvalidFloatKeepsTheEditorOpenAndShowsTheError()
        {
            using (Form f = Ui.Show(grid))
            {
                ExtGridFloatEditor real = Edit<ExtGridFloatEditor>(2, 1);
                real.SelectAll();
                Ui.Type(real, "1e");
                // Return on text that does not parse shows InvalidErrorMessage. The editor stays
                // open and the cell keeps 2.0.
                string shown = ErrorShown(() => Ui.KeyDown(real, Keys.Return));
                Assert.Equal("Not a number", shown);
                Assert.Same(real, grid.Controls.OfType<ExtGridFloatEditor>().Single());
                Assert.Equal(2.0, grid[2, 1].Value);
            }
        }

        [Fact]
        public void ChangingTheCurrentCellCancelsTheEdit()
        {
            using (Form f = Ui.Show(grid))
            {
                ExtGridNumberEditor number = Edit<ExtGridNumberEditor>(1, 1);
                number.SelectAll();
                Ui.Type(number, "7");
                // Moving the current cell discards the typed 7, so the cell keeps 100.
                grid.CurrentCell = grid[0, 2];
                Assert.Empty(grid.Controls.OfType<ExtGridNumberEditor>());
                Assert.Equal(100u, grid[1, 1].Value);
            }
        }

        void ClickHeader(int column, bool ctrl)
        {
            // Row index -1 gives the rectangle of the column's header cell; the click goes to its
            // centre.
            Rectangle r = grid.GetCellDisplayRectangle(column, -1, false);
            string at = Ui.At(grid, new Point(r.X + r.Width / 2, r.Y + r.Height / 2));
            if (ctrl)
                Ui.CtrlClick(at);
            else
                Ui.X(at + " click 1");
        }

        [Fact]
        public void CtrlHeaderClickSortsByColumnThenColOrderWithKeysFromTheApplication()
        {
            using (Form f = Ui.Show(grid))
            {
                // The sort runs on Ctrl plus a click, by the clicked column and then the listed
                // Number column.
                grid.SortColumns = new ExtGridSortColumns(Keys.Control, grid.Columns[1]);
                // Sort keys are strings, so the number keys are padded: 3, 100 and 20 become
                // 00003, 00100 and 00020. Unpadded, "100" sorts before "3" and alpha/100 would
                // come first.
                grid.SortKeyNeeded += delegate(object sender, ExtGridSortKeyEventArgs e)
                {
                    if (e.Column.Index == 1)
                        e.Key = e.Key.PadLeft(5, '0');
                };
                ClickHeader(0, true);
                Assert.Equal(new[] { "alpha/3", "alpha/100", "beta/20" }, Order());
                // The new-row placeholder stays last after the sort.
                Assert.True(grid.Rows[grid.Rows.Count - 1].IsNewRow);
            }
        }

        [Fact]
        public void HeaderClickRules()
        {
            using (Form f = Ui.Show(grid))
            {
                // No columns are listed, so after the clicked column the sort falls back to the
                // remaining columns.
                grid.SortColumns = new ExtGridSortColumns(Keys.Control);
                bool cancel = true;
                // The lambda reads the captured local each time it runs, so setting cancel to
                // false later lets clicks through.
                grid.ColumnHeaderMouseClick += delegate(object sender, ExtGridColumnEventArgs e) { e.Cancel = cancel; };

                // A cancelled click does nothing.
                ClickHeader(0, true);
                ClickHeader(0, false);
                // Neither the Ctrl click nor the plain click changed the order from construction.
                Assert.Equal(new[] { "beta/20", "alpha/100", "alpha/3" }, Order());

                // With ColOrder empty the other columns follow in display order: Float before Number.
                cancel = false;
                // Moving Number to display index 3 makes the display order Text, Float, IP,
                // Number, Bool. The two alpha rows then order by Float (1.0 before 2.0), giving
                // alpha/3 first.
                grid.Columns[1].DisplayIndex = 3;
                ClickHeader(0, true);
                Assert.Equal(new[] { "alpha/3", "alpha/100", "beta/20" }, Order());

                // Without the key the grid sorts by its own rule.
                ClickHeader(1, false);
                Assert.Same(grid.Columns[1], grid.SortedColumn);
            }
        }
    }
}
