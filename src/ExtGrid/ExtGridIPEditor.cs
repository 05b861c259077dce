/*
 * An IP-address editor that the grid hosts in a cell. The address flag chosen at construction
 * decides whether it edits the 32-bit Value as a uint or the 16-bit Mask as a short. Escape and
 * Enter are passed on to the owning grid. Focus leaving all four part boxes cancels the edit.
 * EditedValue and EditorSetBounds let the grid move the cell value in and out and place the
 * control over the cell.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Zalrator.ExtendedCSharpItems.ExtGrid
{
    /// <summary>Provides a editor in an ExtGrid for a IP address in the (U)Int32 format</summary>
    public class ExtGridIPEditor : Controls.IPBox, ExtGridEditorInterface
    {
        private ExtGrid owner;
        /// <summary>
        /// Chooses the branch taken in OnKeyDown, in EditedValue's getter and in its setter.
        /// </summary>
        private bool address;
        private string sInvalid;

        /// <summary>
        /// Sets neither Value nor Mask, so both keep whatever the IPBox base gives them until
        /// EditedValue is assigned.
        /// </summary>
        public ExtGridIPEditor(ExtGrid grid, bool editaddress)
        {
            owner = grid;
            address = editaddress;
            sInvalid = string.Empty;
            foreach (TextBox t in this.inPart)
                t.LostFocus += new System.EventHandler(this.inbPart_Leave);
        }

        public ExtGridIPEditor(ExtGrid grid, UInt32 value) // 32 bit
        {
            owner = grid;
            address = true;
            this.Value = value;
            sInvalid = string.Empty;
            foreach (TextBox t in this.inPart)
                t.LostFocus += new System.EventHandler(this.inbPart_Leave);
        }
        public ExtGridIPEditor(ExtGrid grid, short value) // 16 bit
        {
            owner = grid;
            address = false;
            this.Mask = value;
            sInvalid = string.Empty;
            foreach (TextBox t in this.inPart)
                t.LostFocus += new System.EventHandler(this.inbPart_Leave);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            switch (e.KeyData)
            {
                case Keys.Escape:
                    owner.EditCancel(true);
                    break;
                case Keys.Enter:
                    // In address mode Enter always finishes the edit. In mask mode it finishes
                    // only when Mask is zero or more. Otherwise it shows sInvalid, but only if one
                    // was set; with no message the editor just stays open.
                    if (address)
                        owner.EditFinish(true); // ok, this is 32 bit
                    else if (Mask >= 0)
                        owner.EditFinish(true); // ok, this is 16 bit
                    else if (!string.IsNullOrEmpty(sInvalid))
                        owner.EditError(sInvalid);
                    break;
            }
            // The base control still gets every key, including Escape and Enter after the grid has
            // handled them.
            base.OnKeyDown(e);
        }
        private void inbPart_Leave(object sender, System.EventArgs e)
        {
            // LostFocus fires before the next box has focus, so the check waits until the focus
            // has moved, and the edit is cancelled only when none of the four boxes has it.
            BeginInvoke(new MethodInvoker(delegate
            {
                foreach (TextBox t in this.inPart)
                {
                    if (t.Focused)
                        return;
                }
                owner.EditCancel(true);
            }));
        }
        #region ExtGridEditorInterface
        /// <summary>Message that is shown in a red Tooltip if user tries to leave the cell with invalid content</summary>
        public string InvalidErrorMessage
        {
            get { return sInvalid; }
            set { sInvalid = value; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public object EditedValue
        {
            get
            {
                if (address)
                    return Value;
                return Mask;
            }
            set
            {
                if (address)
                {
                    // The is test checks the exact boxed type, so a boxed int or long throws here
                    // even when its number would fit in a uint.
                    if (value is uint)
                        Value = (uint)value;
                    else
                        throw new ArgumentException("ExtGridIPEditor: Value must be UInt32.");
                }
                else
                {
                    if (value is short)
                        Mask = (short)value;
                    else
                        throw new ArgumentException("ExtGridIPEditor: Value must be Int16.");
                }
            }
        }
        public void EditorSetBounds(Rectangle bounds)
        {
            // Setting both the minimum and maximum size to the cell's size stops the control from
            // resizing away from the cell.
            base.MinimumSize = bounds.Size;
            base.MaximumSize = bounds.Size;
            this.Bounds = bounds;
            int i = this.ClientSize.Width;
            // Splits the client width into four equal boxes, spaced i+3 apart, after taking out
            // one delimiter's width and 4 pixels. With a width of 100 and a delimiter width of 8,
            // i = (100-8-4)/4 = 22. That puts boxes 1 to 3 at Left 25, 50 and 75.
            i = (i - this.lbDelimiter[0].Width - 4) / 4;
            this.inPart[0].Width = i;
            this.inPart[1].Width = i;
            this.inPart[1].Left = i + 3;
            this.inPart[2].Width = i;
            this.inPart[2].Left = (i + 3) * 2;
            this.inPart[3].Width = i;
            this.inPart[3].Left = (i + 3) * 3;
            // Each delimiter starts 3 pixels before the right edge of the box to its left, so it
            // sits in the gap between boxes.
            this.lbDelimiter[0].Left = this.inPart[0].Left + this.inPart[0].Width - 3;
            this.lbDelimiter[1].Left = this.inPart[1].Left + this.inPart[1].Width - 3;
            this.lbDelimiter[2].Left = this.inPart[2].Left + this.inPart[2].Width - 3;
        } 
        #endregion
    }
}
