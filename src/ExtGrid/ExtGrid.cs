using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Zalrator.ExtendedCSharpItems.ExtGrid
{
    /// <summary>
    /// DataGridView that edits its cells through the ExtGrid editors and sorts by several columns.
    /// </summary>
    public class ExtGrid : DataGridView
    {
        /// <summary>Raised before a cell is edited; the application may put another editor into
        /// Editor, or cancel the edit.</summary>
        public event EventHandler<ExtGridEditEventArgs> BeginCellEdit;
        /// <summary>Raised for each row and sort column of a multi column sort; the Key that comes
        /// back is compared.</summary>
        public event EventHandler<ExtGridSortKeyEventArgs> SortKeyNeeded;
        /// <summary>Raised on a click on a column header; Cancel stops the rest of that click.</summary>
        public new event EventHandler<ExtGridColumnEventArgs> ColumnHeaderMouseClick;

        /// <summary>Parameters of the multi column sort; null turns it off.</summary>
        public ExtGridSortColumns SortColumns;

        /// <summary>The open editor, or null when no edit is open.</summary>
        private ExtGridEditorInterface editor;
        /// <summary>The cell the open editor writes to.</summary>
        private DataGridViewCell editCell;
        /// <summary>Shows the error messages of the editors.</summary>
        private ToolTip errorTip;

        public ExtGrid()
        {
            editor = null;
            editCell = null;
            SortColumns = null;
            errorTip = new ToolTip();
            // Drawn by the grid, so that the tooltip is red whatever the visual style.
            errorTip.OwnerDraw = true;
            errorTip.BackColor = Color.Red;
            errorTip.ForeColor = Color.White;
            errorTip.Draw += delegate(object sender, DrawToolTipEventArgs e)
            {
                e.DrawBackground();
                e.DrawBorder();
                e.DrawText();
            };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                errorTip.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Opens an editor over the current cell: a text editor, unless a BeginCellEdit handler
        /// puts in another one or cancels the edit. F2 and a click on the current cell both come here.
        /// </summary>
        public override bool BeginEdit(bool selectAll)
        {
            DataGridViewCell cell = CurrentCell;
            if (cell == null || editor != null)
                return false;

            ExtGridTextEditor text = new ExtGridTextEditor(this, Convert.ToString(cell.Value));
            ExtGridEditEventArgs e = new ExtGridEditEventArgs(cell, text);
            if (BeginCellEdit != null)
                BeginCellEdit(this, e);
            if (e.Editor != text)
                text.Dispose();
            if (e.Cancel)
            {
                if (!string.IsNullOrEmpty(e.CancelMessage))
                    EditError(e.CancelMessage);
                return false;
            }

            editor = e.Editor;
            editCell = cell;
            Control c = editor as Control;
            if (c == null)
            {
                // A virtual editor is never shown: a boolean is turned over at once.
                if (editor.EditedValue is bool)
                    editor.EditedValue = !(bool)editor.EditedValue;
                EditFinish(false);
                return true;
            }
            editor.EditorSetBounds(GetCellDisplayRectangle(cell.ColumnIndex, cell.RowIndex, false));
            Controls.Add(c);
            c.Focus();
            return true;
        }

        /// <summary>
        /// Writes the editor's value into the cell and closes the editor.
        /// </summary>
        /// <param name="focus">give the focus back to the grid</param>
        public void EditFinish(bool focus)
        {
            if (editor == null)
                return;
            editCell.Value = editor.EditedValue;
            editClose(focus);
        }

        /// <summary>
        /// Closes the editor and keeps the cell's value.
        /// </summary>
        /// <param name="focus">give the focus back to the grid</param>
        public void EditCancel(bool focus)
        {
            if (editor == null)
                return;
            editClose(focus);
        }

        /// <summary>
        /// Shows the message in a red tooltip at the current cell; an open editor stays open.
        /// </summary>
        public void EditError(string message)
        {
            DataGridViewCell cell = CurrentCell;
            Rectangle r = GetCellDisplayRectangle(cell.ColumnIndex, cell.RowIndex, false);
            errorTip.Show(message, this, r.Left, r.Bottom, 3000);
        }

        private void editClose(bool focus)
        {
            // The editor is dropped first: removing it moves the focus, and the IP editor calls
            // EditCancel when it loses the focus.
            Control c = editor as Control;
            editor = null;
            editCell = null;
            errorTip.Hide(this);
            if (c != null)
            {
                Controls.Remove(c);
                // The editor may still be inside its own key handler, so it is disposed later.
                BeginInvoke(new MethodInvoker(c.Dispose));
            }
            if (focus)
                Focus();
        }

        /// <summary>
        /// While an editor is open, Enter and Escape reach the editor, which finishes or cancels
        /// the edit, instead of moving the current cell.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (editor != null && (keyData == Keys.Enter || keyData == Keys.Escape))
                return false;
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// A change of the current cell cancels an open edit.
        /// </summary>
        protected override void OnCurrentCellChanged(EventArgs e)
        {
            EditCancel(false);
            base.OnCurrentCellChanged(e);
        }

        /// <summary>
        /// Raises ColumnHeaderMouseClick; then, unless that is cancelled, sorts by several columns
        /// while SortColumns.ActivateKey is held, or does the grid's own sort.
        /// </summary>
        protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
        {
            DataGridViewColumn column = Columns[e.ColumnIndex];
            ExtGridColumnEventArgs args = new ExtGridColumnEventArgs(column);
            if (ColumnHeaderMouseClick != null)
                ColumnHeaderMouseClick(this, args);
            if (args.Cancel)
                return;
            if (SortColumns != null && (Control.ModifierKeys & SortColumns.ActivateKey) == SortColumns.ActivateKey)
                multiSort(column);
            else
                base.OnColumnHeaderMouseClick(e);
        }

        /// <summary>
        /// Sorts the rows ascending by the column, then by ColOrder's columns, or, where ColOrder
        /// is empty, by the other columns in display order.
        /// </summary>
        private void multiSort(DataGridViewColumn column)
        {
            List<DataGridViewColumn> order = new List<DataGridViewColumn>();
            order.Add(column);
            List<DataGridViewColumn> rest = new List<DataGridViewColumn>(SortColumns.ColOrder);
            if (rest.Count == 0)
            {
                foreach (DataGridViewColumn c in Columns)
                    rest.Add(c);
                rest.Sort(delegate(DataGridViewColumn a, DataGridViewColumn b) { return a.DisplayIndex.CompareTo(b.DisplayIndex); });
            }
            foreach (DataGridViewColumn c in rest)
                if (c != column)
                    order.Add(c);

            // The keys are assembled once for each row, before the rows are compared.
            Dictionary<DataGridViewRow, string[]> keys = new Dictionary<DataGridViewRow, string[]>();
            foreach (DataGridViewRow row in Rows)
            {
                if (row.IsNewRow)
                    continue;
                string[] k = new string[order.Count];
                for (int i = 0; i < order.Count; i++)
                {
                    ExtGridSortKeyEventArgs e = new ExtGridSortKeyEventArgs();
                    e.Row = row;
                    e.Column = order[i];
                    e.Key = Convert.ToString(row.Cells[order[i].Index].FormattedValue);
                    if (SortKeyNeeded != null)
                        SortKeyNeeded(this, e);
                    k[i] = e.Key;
                }
                keys[row] = k;
            }
            Sort(new RowComparer(keys));
        }

        /// <summary>
        /// Compares two rows by their keys, column by column; the row for new entries stays last.
        /// </summary>
        private class RowComparer : IComparer
        {
            private Dictionary<DataGridViewRow, string[]> keys;

            public RowComparer(Dictionary<DataGridViewRow, string[]> keys)
            {
                this.keys = keys;
            }

            public int Compare(object x, object y)
            {
                DataGridViewRow a = (DataGridViewRow)x;
                DataGridViewRow b = (DataGridViewRow)y;
                if (a.IsNewRow || b.IsNewRow)
                    return a.IsNewRow.CompareTo(b.IsNewRow);
                string[] ka = keys[a];
                string[] kb = keys[b];
                for (int i = 0; i < ka.Length; i++)
                {
                    int c = string.Compare(ka[i], kb[i]);
                    if (c != 0)
                        return c;
                }
                return 0;
            }
        }
    }
}
