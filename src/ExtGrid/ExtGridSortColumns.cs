using System.Windows.Forms;
using System.Collections.Generic;

namespace Zalrator.ExtendedCSharpItems.ExtGrid
{
    /// <summary>Stores paramaters for mulit column sort</summary>
    public class ExtGridSortColumns
    {
        /// <summary>User Keys.function to press to invoke the search</summary>
        public Keys ActivateKey;
        /// <summary>Determines the order of the columns, if this is empty the displayed order is used. NULL not allowed</summary>
        public List<DataGridViewColumn> ColOrder = new List<DataGridViewColumn>();

        /// <summary>Initializes the paramenters for multi column sort. columns may be an array of DataGridViewColumns or omitted.
        /// Results in the default sort order of key > colOrder[0] > colOrder[1]...</summary>
        /// <param name="activateKey">User Keys.function to press to invoke the search</param>
        /// <param name="columns">Optional. A array of DataGridViewColumns to specify the order in which the columns are used (first to last)</param>
        public ExtGridSortColumns(Keys activateKey, params DataGridViewColumn[] columns)
        {
            ActivateKey = activateKey;
            // With no columns given, ColOrder stays empty and the displayed column order is used.
            if (columns.Length < 1)
                return;
            // The columns are added in the order given, so the first one is evaluated first after
            // the key. They are not checked for null or duplicates.
            foreach (DataGridViewColumn c in columns)
                ColOrder.Add(c);
        }
    }
}
