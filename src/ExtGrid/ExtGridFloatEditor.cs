/*
 * A grid cell editor for floating-point values, built on FloatBox. Return commits the edit through
 * the owning grid only when the entered value is valid; otherwise it reports the configured
 * message, if one is set. Escape cancels the edit. The grid passed to the constructor receives
 * every commit, error and cancel call. EditedValue accepts only a double or a float and reads back
 * the box's Value, and EditorSetBounds fixes the control's size to the cell rectangle.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using Zalrator.ExtendedCSharpItems.ExtGrid;
using Zalrator.ExtendedCSharpItems.Controls;

namespace Zalrator.ExtendedCSharpItems.ExtGrid
{
    /// <summary>
    /// Floating point editor control for the ExtGrid control.
    /// Edited value is a float or double.
    /// </summary>
    public class ExtGridFloatEditor : FloatBox, ExtGridEditorInterface
    {
        private ExtGrid owner;
        private string sInvalid;
        protected override void OnKeyDown(KeyEventArgs e)
        {
            switch (e.KeyData)
            {
                case Keys.Return:
                    // If the value is invalid and the message is empty, Return does nothing here
                    // and the edit stays open.
                    if (IsValid)
                        owner.EditFinish(true);
                    else if (!string.IsNullOrEmpty(sInvalid))
                        owner.EditError(sInvalid);
                    break;
                case Keys.Escape:
                    owner.EditCancel(true);
                    break;
            }
            // Base key handling runs after the grid is told, for Return, Escape and every other
            // key.
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Get or set the message that is being displayed on the validity error.
        /// </summary>
        public string InvalidErrorMessage
        {
            get
            {
                return sInvalid;
            }

            set
            {
                sInvalid = value;
            }
        }

        public ExtGridFloatEditor(ExtGrid grid)
        {
            owner = grid;
            this.sInvalid = string.Empty;
        }

        /// <summary>
        /// The float and double overloads load the initial value through SetValue; the grid-only
        /// constructor keeps FloatBox's default value.
        /// </summary>
        public ExtGridFloatEditor(ExtGrid grid, float value)
        {
            owner = grid;
            SetValue(value);
            this.sInvalid = string.Empty;
        }

        public ExtGridFloatEditor(ExtGrid grid, double value)
        {
            owner = grid;
            SetValue(value);
            this.sInvalid = string.Empty;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Advanced)]
        public object EditedValue
        {
            get
            {
                return this.Value;
            }
            set
            {
                // The boxed type must match exactly, so an int or decimal throws ArgumentException
                // instead of being converted.
                if (value is double)
                    SetValue((double)value);
                else if (value is float)
                    SetValue((float)value);
                else
                    throw new ArgumentException("ExtGridFloatEditor: Value must be Double or float type.");
            }
        }

        public void EditorSetBounds(Rectangle bounds)
        {
            // Equal minimum and maximum sizes hold the editor at the cell's size when Bounds is
            // applied.
            this.MinimumSize = bounds.Size;
            this.MaximumSize = bounds.Size;
            this.Bounds = bounds;
        }
    }
}
