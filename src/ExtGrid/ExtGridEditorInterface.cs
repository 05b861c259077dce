using System.Drawing;

namespace Zalrator.ExtendedCSharpItems.ExtGrid
{
    /// <summary>
    /// An editor that the ExtGrid shows over a cell: a control, or a virtual editor that is never
    /// shown.
    /// </summary>
    public interface ExtGridEditorInterface
    {
        /// <summary>The value being edited; the grid writes it into the cell when the edit finishes.</summary>
        object EditedValue { get; set; }

        /// <summary>Places the editor over the cell's display rectangle.</summary>
        void EditorSetBounds(Rectangle bounds);
    }
}
