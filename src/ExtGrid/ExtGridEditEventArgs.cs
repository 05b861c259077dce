using System;
using System.Windows.Forms;

namespace Zalrator.ExtendedCSharpItems.ExtGrid
{
    /// <summary>EventArgs for the BeginCellEdit event.</summary>
    public class ExtGridEditEventArgs : EventArgs
    {
        /// <summary>Determines if the editing operation should be cancelled.</summary>
        public bool Cancel;
        /// <summary>The Editor that will be used for editing content. This property is available to assign
        /// a new editor to the cell after reading the propertyies of the DataGridViewCell.</summary>
        public ExtGridEditorInterface Editor;
        /// <summary>Optional message that is shown if cancel is true</summary>
        public string CancelMessage;
        private DataGridViewCell oCell;

        /// <summary>
        /// The cell is fixed by the constructor and is read-only, while Editor can be replaced to
        /// use a different editor for this cell.
        /// </summary>
        public DataGridViewCell Cell { get { return oCell; } }

        public object Tag;

        public ExtGridEditEventArgs(DataGridViewCell cell, ExtGridEditorInterface editor)
        {
            oCell = cell;
            Editor = editor;
            Cancel = false;
            // An empty message together with Cancel set to true cancels the edit without a
            // message.
            CancelMessage = string.Empty;
            Tag = null;
        }
    }
}
