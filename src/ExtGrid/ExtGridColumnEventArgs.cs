using System.Windows.Forms;

namespace Zalrator.ExtendedCSharpItems.ExtGrid
{
    /// <summary>Provides data for the ColumnHeaderMouseClick event.</summary>
    public class ExtGridColumnEventArgs : DataGridViewColumnEventArgs
    {
        /// <summary>The value to set Cancel to for the current event. If the current event is canceled, setting Cancel to true 
        /// cancels the remaining events for the current event; otherwise, the value is ignored.</summary>
        public bool Cancel;

        /// <summary>
        /// Cancel starts as false; the grid reads it after the handlers have run.
        /// </summary>
        public ExtGridColumnEventArgs(DataGridViewColumn dataGridViewColumn)
            : base(dataGridViewColumn)
        {
        }

    }
}
