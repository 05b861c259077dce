using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Zalrator.ExtendedCSharpItems.Controls {
    /// <summary>
    /// Class for an "ip box"
    /// </summary>
    public partial class IPBox : UserControl {
        /// <summary>
        /// TextBoxes for the IP-addres
        /// </summary>
        protected TextBox[] inPart;

        /// <summary>
        /// Labels between the TextBoxes
        /// </summary>
        protected NoClipLabel[] lbDelimiter;

        /// <summary>
        /// IP address
        /// </summary>
        public uint Value {
            get {
                return (Convert.ToUInt32(inPart[0].Text, 10) << 24) |
                (Convert.ToUInt32(inPart[1].Text, 10) << 16) |
                (Convert.ToUInt32(inPart[2].Text, 10) << 8) |
                Convert.ToUInt32(inPart[3].Text, 10);
            }
            set {
                // Each byte is written in decimal without padding, so 0xC0A8010A gives "192",
                // "168", "1" and "10".
                inPart[0].Text = Convert.ToString((value >> 24) & 0xFF);
                inPart[1].Text = Convert.ToString((value >> 16) & 0xFF);
                inPart[2].Text = Convert.ToString((value >> 8) & 0xFF);
                inPart[3].Text = Convert.ToString(value & 0xFF);
            }
        }
        /// <summary>
        /// Class state (to visible them necessary)
        /// </summary>
        public new Boolean Enabled {
            get {
                // Only the first field's state is read back, but the setter changes all four
                // fields.
                return this.inbPart1.Enabled;
            }
            set {
                for(int i = 0; i < 4; ++i) {
                    inPart[i].Enabled = value;
                }
            }
        }
        /// <summary>
        /// IP address as mask (0 ... 32)
        /// </summary>
        public Int16 Mask {
            get {
                int i;
                Int16[] ipPart = new Int16[4];
                for (i = 0; i < 4; ++i) {
                    // A field counts only if its set bits are contiguous from the top. Any other
                    // value focuses that field and returns -1.
                    switch (Convert.ToUInt32(inPart[i].Text)) {
                        case 0: ipPart[i] = 0; break;
                        case 128: ipPart[i] = 1; break;
                        case 192: ipPart[i] = 2; break;
                        case 224: ipPart[i] = 3; break;
                        case 240: ipPart[i] = 4; break;
                        case 248: ipPart[i] = 5; break;
                        case 252: ipPart[i] = 6; break;
                        case 254: ipPart[i] = 7; break;
                        case 255: ipPart[i] = 8; break;
                        default: inPart[i].Focus(); return -1;
                    }// switch...
                }// for(i...
                for(i = 1; i < 4; ++i) {
                    if((ipPart[i] != 0) && (ipPart[i - 1] != 8)) {
                        inPart[i].Focus();
                        return -1;
                    }
                }
                return (Int16)(ipPart[0] + ipPart[1] + ipPart[2] + ipPart[3]);
            }
            set {
                Int16 mask = value;
                // Out-of-range prefix lengths are clamped to 0 to 32 rather than rejected.
                if (mask < 0) mask = 0;
                if (mask > 32) mask = 32;

                // Each field takes up to 8 of the remaining bits. A prefix of 20 gives remainders
                // 20, 12, 4 and -4, so the fields become 255.255.240.0.
                for (int i = 0; i < 4; ++i, mask -= 8) {
                    if (mask < 0) inPart[i].Text = "0";
                    else {
                        switch (mask) {
                            case 0: inPart[i].Text = "0"; break;
                            case 1: inPart[i].Text = "128"; break;
                            case 2: inPart[i].Text = "192"; break;
                            case 3: inPart[i].Text = "224"; break;
                            case 4: inPart[i].Text = "240"; break;
                            case 5: inPart[i].Text = "248"; break;
                            case 6: inPart[i].Text = "252"; break;
                            case 7: inPart[i].Text = "254"; break;
                            default: inPart[i].Text = "255"; break;
                        }
                    }// if...else...
                }// for(i...
            }// set...
        }// Mask

        /// <summary>
        /// Flag, that the focus is set internally
        /// </summary>
        private Boolean boInternalFocus = false;

        /// <summary>
        /// Main class
        /// </summary>
        public IPBox() {
            InitializeComponent();

            // The arrays are built after InitializeComponent so the fields exist. Index 0 is the
            // leftmost field.
            this.inPart = new TextBox[] { this.inbPart1, this.inbPart2, this.inbPart3, this.inbPart4 };
            this.lbDelimiter = new NoClipLabel[] { this.delimiter1, this.delimiter2, this.delimiter3 };
        }
        /// <summary>
        /// Get the index of the control
        /// </summary>
        /// <param name="input">Control for return index of</param>
        /// <returns>Index</returns>
        private Int32 _getindex(TextBox input) {
            for(int i = 0; i < 4; ++i) {
                if(input.Equals(this.inPart[i])) { 
                    return i; 
                }
            }
            // Returns -1 when the sender is not one of the four fields.
            return -1;
        }

        /// <summary>
        /// KeyDown etventhandler for the child controls
        /// Switch cursor and process enter and escape event
        /// </summary>
        /// <param name="sender">Control, where the event process</param>
        /// <param name="e">Event paramter</param>
        private void inbPart_KeyDown(object sender, KeyEventArgs e) {
            TextBox t = sender as TextBox;
            int index = _getindex(t);

            switch(e.KeyData) {
                case Keys.Right:
                case Keys.Down:
                    if(index == 3) return;
                    // The caret leaves the field only from its end with nothing selected.
                    // Otherwise the arrow moves inside the text.
                    if(t.SelectionLength > 0 || t.SelectionStart < t.Text.Length) return;
                    t = this.inPart[index + 1];
                    t.SelectionStart = 0;

                    // The flag is set before Focus so the Enter handler skips SelectAll and keeps
                    // the caret placed just above.
                    boInternalFocus = true;
                    t.Focus();
                    break;
                case Keys.Left:
                case Keys.Up:
                    if(index == 0) return;
                    if(t.SelectionLength > 0 || t.SelectionStart > 0) return;
                    t = this.inPart[index - 1];
                    t.SelectionStart = t.Text.Length;

                    boInternalFocus = true;
                    t.Focus();
                    break;
                case Keys.Control | Keys.End:
                    t = this.inPart[3];
                    t.SelectionStart = t.Text.Length;

                    boInternalFocus = true;
                    t.Focus();
                    break;
                case Keys.Control | Keys.Home:
                    t = this.inPart[0];
                    t.SelectionStart = 0;

                    boInternalFocus = true;
                    t.Focus();
                    break;
                case Keys.End:
                    if(index == 3) return;
                    // End jumps to the next field only when the caret is already at the end, and
                    // it lands at that field's end.
                    if(t.SelectionStart < t.Text.Length) return;
                    t = this.inPart[index + 1];
                    t.SelectionStart = t.Text.Length;

                    boInternalFocus = true;
                    t.Focus();
                    break;
                case Keys.Home:
                    if(index == 0) return;
                    if(t.SelectionStart > 0 || t.SelectionLength > 0) return;
                    t = this.inPart[index - 1];
                    t.SelectionStart = 0;

                    boInternalFocus = true;
                    t.Focus();
                    break;
                case Keys.Enter:
                case Keys.Escape:
                    // Enter and Escape are raised again on the control itself so the host's
                    // KeyDown handlers see them; an emptied field counts as 0 first, as on Leave.
                    if(t.Text.Length == 0) { t.Text = "0"; }
                    this.OnKeyDown(e);
                    break;
            }//switch(...
        }// private inbPart...
        /// <summary>
        /// Keypress event handler for the child controls
        /// Process switch on '.', check for digit and max value of 255
        /// </summary>
        /// <param name="sender">Control, where the event process</param>
        /// <param name="e">Event paramter</param>
        private void inbPart_KeyPress(object sender, KeyPressEventArgs e) {
            TextBox t = sender as TextBox;
            int index = _getindex(t);

            if(e.KeyChar == 8) return;  // Backspace
            // Dot and comma move to the next field, wrapping from the last to the first. Setting
            // Handled keeps the character out of the field. The flag is not set here, so the
            // target field selects all.
            if((e.KeyChar == '.') || (e.KeyChar == ',')) {
                if(index == 3) {
                    inPart[0].Focus();
                } else {
                    inPart[index + 1].Focus();
                }
                e.Handled = true;
                return;
            }// if((e.KeyChar == '.')...
            switch(e.KeyChar) {
                // Enter and Escape pass through without the digit check or beep.
                case (Char)Keys.Enter:
                case (Char)Keys.Escape:
                    return;
            }
            if((e.KeyChar < '0') || (e.KeyChar > '9')) {
                e.Handled = true;
                System.Console.Beep();  // Signal for possible error
            } else {
                Double dSum;

                // The check uses the text as it would be after the key, replacing any selection.
                // "25" plus '6' gives 256 and is refused, while "25" plus '5' is accepted.
                String sText = t.Text;
                if(t.SelectionLength > 0) sText = sText.Remove(t.SelectionStart, t.SelectionLength);
                sText = sText.Insert(t.SelectionStart, e.KeyChar.ToString());
                dSum = Convert.ToDouble(sText);
                if(dSum > 255) {
                    e.Handled = true;
                    System.Console.Beep();  // Signal for possible error
                }// if(dSum...
            }// if((e.KeyChar < '0')...else...
        }// private void inbPart_KeyPress...
        /// <summary>
        /// Leave event handler for the child controls
        /// Provide deselect
        /// </summary>
        /// <param name="sender">Control, where the event process</param>
        /// <param name="e">Event paramter</param>
        private void inbPart_Leave(object sender, EventArgs e) {
            TextBox t = sender as TextBox;
            if(t.Text.Length == 0) { t.Text = "0"; }
            t.DeselectAll();
        }
        /// <summary>
        /// Enter event handler for the child controls
        /// Provide select
        /// </summary>
        /// <param name="sender">Control, where the event process</param>
        /// <param name="e">Event paramter</param>
        private void inbPart_Enter(object sender, EventArgs e) {
            TextBox t = sender as TextBox;
            if(this.boInternalFocus) {
                boInternalFocus = false;
                return;
            }
            t.SelectAll();
        }
    }// public partial class IPBox...
}// namespace Zalrator...
