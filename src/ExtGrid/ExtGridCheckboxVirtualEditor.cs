using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using Zalrator.ExtendedCSharpItems.ExtGrid;
using Zalrator.ExtendedCSharpItems.Controls;

namespace Zalrator.ExtendedCSharpItems.ExtGrid
{
    /// <summary>
    /// Virtual editor control for the ExtGrid control.
    /// Edited value is a boolean.
    /// </summary>
    public class ExtGridCheckboxVirtualEditor : ExtGridEditorInterface
    {
        /// <summary>
        /// The value is stored as given with no type check, though the editor is meant for a
        /// boolean.
        /// </summary>
        private object val;
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Advanced)]
        public object EditedValue
        {
            get
            {
                return val;
            }
            set
            {
                val = value;
            }
        }

        /// <summary>
        /// The virtual editor doesn't implement this method.
        /// </summary>
        public void EditorSetBounds(Rectangle bounds)
        {
             
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="initvalue">initial boolean value</param>
        public ExtGridCheckboxVirtualEditor(object initvalue)
        {
            val = initvalue;
        }
    }
}
