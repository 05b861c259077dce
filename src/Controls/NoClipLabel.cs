using System.Drawing;
using System.Windows.Forms;

namespace Zalrator.ExtendedCSharpItems.Controls
{
    /// <summary>
    /// Label whose text is painted without clipping, so that a narrow label, such as the dot
    /// between the parts of an IPBox, still shows its whole text.
    /// </summary>
    public class NoClipLabel : Label
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            // The alignment's name tells both directions, for example "TopCenter".
            string align = TextAlign.ToString();
            TextFormatFlags flags = TextFormatFlags.NoClipping | TextFormatFlags.NoPrefix;
            if (align.EndsWith("Center")) flags |= TextFormatFlags.HorizontalCenter;
            else if (align.EndsWith("Right")) flags |= TextFormatFlags.Right;
            if (align.StartsWith("Middle")) flags |= TextFormatFlags.VerticalCenter;
            else if (align.StartsWith("Bottom")) flags |= TextFormatFlags.Bottom;
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, Enabled ? ForeColor : SystemColors.GrayText, flags);
        }
    }
}
