using System;
using System.Windows.Forms;

namespace Zalrator.ExtendedCSharpItems.ExtGrid
{
    /// <summary>EventArgs for the SortKeyNeeded event.</summary>
    public class ExtGridSortKeyEventArgs : EventArgs
    {
        /// <summary>Reference to the row containing the information to generate the key from</summary>
        public DataGridViewRow Row;
        /// <summary>This DataGridViewColumn determines the "place" in the sort order which has to be evaluated.</summary>
        public DataGridViewColumn Column;
        /// <summary>The sorting string that was assembled by the ExtGrid and which can be modified by the application.</summary>
        public string Key = string.Empty;
    }
}
