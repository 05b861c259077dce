/*
 * A drop-down list of colors, drawn by the control itself so that each entry shows a small swatch
 * beside a hex label. Items are raw ARGB values stored as uint. Up to three special entries
 * (empty, transparent, and one user color that is not in the predefined table) sit above the
 * predefined colors, and a flag plus an index field track each one. The EmptyColor,
 * TransparentColor and SelectedItem setters insert or remove these entries and call UpdateIndexes
 * to keep the indexes in step. OnDrawItem asks getItemRole how to paint an index, and
 * OnSizeChanged decides whether the closed box is wide enough to show labels.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.ComponentModel;

namespace Zalrator.ExtendedCSharpItems.Controls
{
  public class ColorCombo : ComboBox
  {
    public ColorCombo ()
    {
      // Cache the uint forms of the two special colors. The SelectedItem setter compares against
      // them, and the setters store them as the special entries' items, so every item keeps one
      // representation.
      dwEmptyValue = (uint) Color.Empty.ToArgb ();
      dwTransparentValue = (uint) Color.Transparent.ToArgb ();
      // Runs after the sentinels are set, so the list starts with only the predefined colors and
      // no special entries.
      InternalInit ();
    }

    /// <summary>
    /// A role comes from an item's position, not its value. A user color equal to a sentinel would
    /// still be drawn by its slot.
    /// </summary>
    private enum ItemRole
    {
      roleEmpty,			// Empty color ("xx-xx-xx")
      roleTransparent,	// Special color ("Transparent")
      roleUser,			// User-defined nonstandard color
      roleNormal			// Color from the predefined list
    }

    private void InternalInit ()
    {
      // Fixes the list style and owner drawing on the base control. The `new` properties below
      // only report these values and offer no setter.
      base.DropDownStyle = ComboBoxStyle.DropDownList;
      base.DrawMode = DrawMode.OwnerDrawFixed;
      // Items are added in table order, so the table entry at position i always sits at item
      // iFirstIndex + i.
      foreach (uint c in colors)
      {
        this.Items.Add (c);
      }
      boLabels = false;
      // Stays -1 until OnSizeChanged first measures the label. Until then boLabels is false and
      // the closed box shows only a swatch.
      iMinWidth = -1;
      boUserColor = false;
      boEmptyColor = false;
      boTransparentColor = false;
      // An index of -1 marks an absent special entry. With none present, the predefined colors
      // start at item 0.
      iUserIndex = -1;
      iEmptyIndex = -1;
      iTransparentIndex = -1;
      iFirstIndex = 0;
      sEmptyColor = defEmpty;
      // These are kept for the control's lifetime and recolored in OnForeColorChanged and
      // OnBackColorChanged rather than recreated.
      penFore = new Pen (ForeColor);
      brushBack = new SolidBrush (BackColor);
    }

    /// <summary>
    /// Checks the special slots in the order empty, transparent, user, and falls back to a
    /// predefined color. For example, with empty and user enabled (indexes 0 and 1), item 1 is
    /// roleUser and item 2 is roleNormal.
    /// </summary>
    private ItemRole getItemRole (int itemIndex)
    {
      if (boEmptyColor && itemIndex == iEmptyIndex) return ItemRole.roleEmpty;
      if (boTransparentColor && itemIndex == iTransparentIndex) return ItemRole.roleTransparent;
      if (boUserColor && itemIndex == iUserIndex) return ItemRole.roleUser;
      return ItemRole.roleNormal;
    }

    /// <summary>
    /// Packs the present special entries into the top slots in the fixed order empty, transparent,
    /// user. Absent entries get -1, and iFirstIndex becomes the number of entries present. For
    /// example, transparent plus user gives transparent 0, user 1, first 2. Callers run it after
    /// changing a flag. On insert it must run before Items.Insert so the new slot is known. On
    /// removal, RemoveAt must use the old index first.
    /// </summary>
    private void UpdateIndexes ()
    {
      if (boEmptyColor)
      {
        if (boTransparentColor)
        {
          if (boUserColor)
          {
            iEmptyIndex = 0;
            iTransparentIndex = 1;
            iUserIndex = 2;
            iFirstIndex = 3;
          }
          else
          {
            iEmptyIndex = 0;
            iTransparentIndex = 1;
            iUserIndex = -1;
            iFirstIndex = 2;
          }
        }
        else
        {
          if (boUserColor)
          {
            iEmptyIndex = 0;
            iTransparentIndex = -1;
            iUserIndex = 1;
            iFirstIndex = 2;
          }
          else
          {
            iEmptyIndex = 0;
            iTransparentIndex = -1;
            iUserIndex = -1;
            iFirstIndex = 1;
          }
        }
      }
      else
      {
        if (boTransparentColor)
        {
          if (boUserColor)
          {
            iEmptyIndex = -1;
            iTransparentIndex = 0;
            iUserIndex = 1;
            iFirstIndex = 2;
          }
          else
          {
            iEmptyIndex = -1;
            iTransparentIndex = 0;
            iUserIndex = -1;
            iFirstIndex = 1;
          }
        }
        else
        {
          if (boUserColor)
          {
            iEmptyIndex = -1;
            iTransparentIndex = -1;
            iUserIndex = 0;
            iFirstIndex = 1;
          }
          else
          {
            iEmptyIndex = -1;
            iTransparentIndex = -1;
            iUserIndex = -1;
            iFirstIndex = 0;
          }
        }
      }
    }

    /// <summary>
    /// Swatch geometry in pixels. The box starts ColorBoxOffset from the item's left edge and is
    /// ColorBoxWidth wide, so its outline ends at 2 + 10 = 12 and the label starts at
    /// ColorTextOffset, 13.
    /// </summary>
    private const int ColorBoxWidth						= 10;
    private const int ColorBoxTransparentCorrection		= 3;
    private const int ColorBoxOffset					= 2;
    private const int ColorTextOffset					= 13;
    /// <summary>
    /// Default label for the empty entry; EmptyColorText can replace it.
    /// </summary>
    private const string defEmpty						= "xx-xx-xx";

    private readonly uint dwEmptyValue;
    private readonly uint dwTransparentValue;
    /// <summary>
    /// True when the control is wider than iMinWidth. The closed edit area then draws the swatch
    /// and label instead of a full-width swatch.
    /// </summary>
    private bool  boLabels;
    /// <summary>
    /// Each flag must agree with its index field and with an actual item in the list. The setters
    /// change all three together.
    /// </summary>
    private bool  boUserColor;
    private bool  boEmptyColor;
    private bool  boTransparentColor;
    private string sEmptyColor;
    private int   iMinWidth;
    private Pen   penFore;
    private SolidBrush brushBack;
    /// <summary>
    /// Item positions of the special entries, -1 when absent. iFirstIndex is the item index of the
    /// first predefined color.
    /// </summary>
    private int   iUserIndex;
    private int   iEmptyIndex;
    private int   iTransparentIndex;
    private int   iFirstIndex;

    /// <summary>
    /// The same resource string OnDrawItem uses as the transparent entry's label.
    /// </summary>
    public static string TransparentColorText
    {
      get { return Resources.colorcomboTransparent; }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public new ComboBoxStyle DropDownStyle
    {
      get
      {
        return ComboBoxStyle.DropDownList;
      }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public new DrawMode DrawMode
    {
      get
      {
        return DrawMode.OwnerDrawFixed;
      }
    }

    /// <summary>
    /// Hidden from the property browser and designer serialization because the constructor builds
    /// the list. Entries must stay boxed uint values, since SelectedItem and OnDrawItem unbox them
    /// with (uint) casts.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public new ComboBox.ObjectCollection Items
    {
      get { return base.Items; }
    }

    public new Color SelectedItem
    {
      get
      {
        if (this.SelectedIndex < 0)
          return Color.Empty;

        // The uint is reinterpreted as int for FromArgb. For example, 0xFF000001 becomes
        // -16777215, which FromArgb reads back as the same four bytes.
        return Color.FromArgb ((int) ((uint) base.SelectedItem));
      }
      set
      {
        // The comparison covers all four ARGB bytes. A color with the same RGB as a table entry
        // but a different alpha is treated as a user color.
        uint c = (uint) value.ToArgb ();
        if (c == dwEmptyValue)
        {
          // If the empty entry is disabled, the request is ignored and the current selection
          // stays.
          if (boEmptyColor) this.SelectedIndex = iEmptyIndex;
          return;
        }
        if (c == dwTransparentValue)
        {
          if (boTransparentColor) this.SelectedIndex = iTransparentIndex;
          return;
        }
        int iFirst;
        // Linear search; if the table held a duplicate, the first match would win.
        for (iFirst = 0; iFirst < colors.Length; iFirst++)
        {
          if (c == colors[iFirst])
            break;
        }
        if (iFirst < colors.Length)
        {
          // A table color makes the user entry unnecessary, so it is removed at its old index
          // before UpdateIndexes shifts the first index up by one.
          if (boUserColor)
          {
            this.Items.RemoveAt (iUserIndex);
            boUserColor = false;
            this.UpdateIndexes ();
          }
          this.SelectedIndex = iFirstIndex + iFirst;
        }
        else
        {
          // The single user slot is reused by overwriting its value, so at most one user color is
          // ever listed.
          if (boUserColor)
            this.Items [iUserIndex] = c;
          else
          {
            // The flag is set and the indexes recomputed before inserting, so the slot is known.
            // For example, with empty enabled, the user entry goes to item 1, the predefined
            // colors then start at 2, and the old selection shifts down.
            boUserColor = true;
            this.UpdateIndexes ();
            this.Items.Insert (iUserIndex, c);
          }
          this.SelectedIndex = iUserIndex;
        }
      }
    }

    public bool EmptyColor
    {
      get
      {
        return boEmptyColor;
      }
      set
      {
        // Setting the same value again does nothing, which keeps a second copy of the entry from
        // being inserted.
        if (boEmptyColor == value) return;
        if (boEmptyColor)
        {
          // Removes at the current index before clearing the flag and recomputing. Every later
          // item moves up one.
          this.Items.RemoveAt (iEmptyIndex);
          boEmptyColor = false;
          this.UpdateIndexes ();
        }
        else
        {
          // The empty entry always lands in slot 0, pushing any transparent, user and predefined
          // items down one.
          boEmptyColor = true;
          this.UpdateIndexes ();
          this.Items.Insert (iEmptyIndex, dwEmptyValue);
        }
      }
    }

    public bool TransparentColor
    {
      get
      {
        return boTransparentColor;
      }
      set
      {
        // Same pattern as EmptyColor. The transparent entry goes right after the empty entry when
        // that is present, otherwise to slot 0.
        if (boTransparentColor == value) return;
        if (boTransparentColor)
        {
          this.Items.RemoveAt (iTransparentIndex);
          boTransparentColor = false;
          this.UpdateIndexes ();
        }
        else
        {
          boTransparentColor = true;
          this.UpdateIndexes ();
          this.Items.Insert (iTransparentIndex, this.dwTransparentValue);
        }
      }
    }

    public string EmptyColorText
    {
      get
      {
        // Read only by OnDrawItem, so a new text shows when items are next painted.
        return sEmptyColor;
      }
      set
      {
        sEmptyColor = value;
      }
    }

    public Color SelectedColor
    {
      // An alias that routes through SelectedItem, including the setter's rules for special and
      // user colors.
      get { return this.SelectedItem; }
      set { this.SelectedItem = value; }
    }

    protected override void OnForeColorChanged (EventArgs e)
    {
      // The cached pen outlines predefined and user swatches, so it is recolored before the
      // repaint that Invalidate requests.
      penFore.Color = ForeColor;
      base.OnForeColorChanged (e);
      Invalidate ();
    }

    protected override void OnBackColorChanged (EventArgs e)
    {
      brushBack.Color = BackColor;
      base.OnBackColorChanged (e);
      Invalidate ();
    }

    protected override void OnDrawItem (DrawItemEventArgs e)
    {
      // f is true for enabled items. Disabled items get the control background and gray pens and
      // brushes.
      bool f = (e.State & DrawItemState.Disabled) == 0;
      Graphics g = e.Graphics;
      if (f)
        e.DrawBackground ();
      else
        g.FillRectangle (SystemBrushes.Control, e.Bounds);
      // Index -1 (no selection shown in the edit area) paints only the background and no focus
      // rectangle.
      if (e.Index >= 0)
      {
        uint iColor = (uint) this.Items[e.Index];
        Color cColor = Color.FromArgb ((int) iColor);
        Rectangle r;
        ItemRole role = getItemRole (e.Index);
        // List entries always use the swatch-plus-label layout. The closed edit area
        // (ComboBoxEdit) uses it only when boLabels says the label fits.
        if (boLabels || ((e.State & DrawItemState.ComboBoxEdit) == 0))
        {
          switch (role)
          {
              case ItemRole.roleEmpty:
              // A new pen is made and disposed only when enabled. The disabled branch uses the
              // shared SystemPens pen, which must not be disposed.
              Pen penEmpty = f ? new Pen (e.ForeColor) : SystemPens.GrayText;
              r = new Rectangle (e.Bounds.X + ColorBoxOffset, e.Bounds.Y + 1, ColorBoxWidth, 12);
              g.DrawRectangle (penEmpty, r);
              // Two diagonals from corner to corner cross out the box to mark "no color".
              g.DrawLine (penEmpty, r.Left, r.Top, r.Left + r.Width, r.Top + r.Height);
              g.DrawLine (penEmpty, r.Left + r.Width, r.Top,  r.Left, r.Top + r.Height);
              if (f)
                penEmpty.Dispose ();
              g.DrawString (sEmptyColor, e.Font, (f ? (Brush) (new SolidBrush (e.ForeColor)) : (Brush) SystemBrushes.GrayText), e.Bounds.X + ColorTextOffset, e.Bounds.Y);
              break;
              case ItemRole.roleTransparent:
              // Always a new pen, because a shared system pen cannot take a DashStyle. So the gray
              // color is copied instead, and the pen is always disposed.
              Pen penTransparent = new Pen (f ? e.ForeColor : SystemPens.GrayText.Color);
              penTransparent.DashStyle = DashStyle.Dot;
              r = new Rectangle (e.Bounds.X + ColorBoxOffset, e.Bounds.Y + 1, ColorBoxWidth, 12);
              g.DrawRectangle (penTransparent, r);
              penTransparent.Dispose ();
              g.DrawString (Resources.colorcomboTransparent, e.Font, (f ? (Brush)(new SolidBrush (e.ForeColor)) : (Brush) SystemBrushes.GrayText), e.Bounds.X + ColorTextOffset, e.Bounds.Y);
              break;
              default:
              // The label shows RGB only, without alpha. For example, R=0xC0, G=0x40, B=0x00 gives
              // "C0-40-00", and a user color gets a trailing "*".
              string sLabel = string.Format ("{0:X2}-{1:X2}-{2:X2}", cColor.R, cColor.G, cColor.B);
              if (role == ItemRole.roleUser)
                sLabel += "*";
              r = new Rectangle (e.Bounds.X + ColorBoxOffset, e.Bounds.Y + 1, ColorBoxWidth, 12);
              g.FillRectangle (new SolidBrush (cColor), r);
              g.DrawRectangle (f ? penFore : SystemPens.GrayText, r);
              g.DrawString (sLabel, e.Font, (f ? (Brush) (new SolidBrush (e.ForeColor)) : (Brush) SystemBrushes.GrayText), e.Bounds.X + ColorTextOffset, e.Bounds.Y);
              break;
          }
        }
        else
        {
          // The swatch stretches across the edit area minus both offsets and one pixel for the
          // outline. For example, a 100-pixel item gives 100 - 4 - 1 = 95.
          int box = e.Bounds.Width - 2 * ColorBoxOffset - 1;
          switch (role)
          {
              case ItemRole.roleEmpty:
              Pen penEmpty = f ? new Pen (e.ForeColor) : SystemPens.GrayText;
              r = new Rectangle (e.Bounds.X + ColorBoxOffset, e.Bounds.Y + 1, box, 12);
              g.DrawRectangle (penEmpty, r);
              g.DrawLine (penEmpty, r.Left, r.Top, r.Left + r.Width, r.Top + r.Height);
              g.DrawLine (penEmpty, r.Left + r.Width, r.Top, r.Left, r.Top + r.Height);
              if (f)
                penEmpty.Dispose ();
              break;
              case ItemRole.roleTransparent:
              Pen penTransparent = new Pen (f ? e.ForeColor : SystemPens.GrayText.Color);
              penTransparent.DashStyle = DashStyle.Dot;
              r = new Rectangle (e.Bounds.X + ColorBoxOffset, e.Bounds.Y + 1, box, 12);
              g.DrawRectangle (penTransparent, r);
              penTransparent.Dispose ();
              break;
              default:
              r = new Rectangle (e.Bounds.X + ColorBoxOffset, e.Bounds.Y + 1, box, 12);
              g.FillRectangle (new SolidBrush (cColor), r);
              g.DrawRectangle (f ? penFore : SystemPens.GrayText, r);
              break;
          }
        }
        // Drawn for every real item, after the content, so the focus outline stays on top.
        e.DrawFocusRectangle ();
      }
    }

    protected override void OnSizeChanged (EventArgs e)
    {
      base.OnSizeChanged (e);
      // Measures a sample label in the current font, using a Graphics for the control's window
      // that is disposed right after.
      Graphics g = Graphics.FromHwnd (this.Handle);
      SizeF sz = g.MeasureString ("C0-C0-C0", this.Font);
      g.Dispose ();
      // Minimum width for labels = two 3D borders + text offset + label width + scroll bar width.
      // For example, 2*2 + 13 + 50 + 17 = 84. A control exactly 84 wide gets no labels, because
      // the test is strictly greater.
      iMinWidth = SystemInformation.Border3DSize.Width * 2 +
                  ColorTextOffset + Convert.ToInt32 (sz.Width) + SystemInformation.VerticalScrollBarWidth;
      boLabels = (this.Width > iMinWidth);
      if (!boLabels)
      {
        // When labels don't fit in the closed box, the drop-down is widened so list entries still
        // show them. For example, 20 + 2*1 + 50 + 10 = 82.
        this.DropDownWidth = 20 + 2 * SystemInformation.BorderSize.Width +
                             Convert.ToInt32 (sz.Width) + ColorBoxWidth;
      }
    }

    /// <summary>
    /// The predefined colors as ARGB uints, listed in the order they appear after the special
    /// entries. The SelectedItem setter searches this table to decide between a table color and a
    /// user color.
    /// </summary>
    private static uint[] colors = new uint[]
    {
      #region Standard color constants
      0xFF000000,
      0xFFFF0000,
      0xFF00FF00,
      0xFF0000FF,
      0xFFFFFF00,
      0xFFFF00FF,
      0xFF00FFFF,
      0xFFFFFFFF,
      0xFFC0C0C0,
      0xFF800000,
      0xFF008000,
      0xFF000080,
      0xFF808000,
      0xFF800080,
      0xFF008080,
      0xFF808080,
      0xFF404040,
      0xFF400000,
      0xFF804000,
      0xFFC04000,
      0xFFC08000,
      0xFFFF4000,
      0xFFFF8000,
      0xFFFFC000,
      0xFF800040,
      0xFFC00040,
      0xFFC00080,
      0xFFFF0040,
      0xFFFF0080,
      0xFFFF00C0,
      0xFF804040,
      0xFFC00000,
      0xFFC04040,
      0xFFC08040,
      0xFFC04080,
      0xFFC08080,
      0xFFFF4040,
      0xFFFF8040,
      0xFFFFC040,
      0xFFFF4080,
      0xFFFF40C0,
      0xFFFF8080,
      0xFFFFC080,
      0xFFFF80C0,
      0xFFFFC0C0,
      0xFF404000,
      0xFF808040,
      0xFFC0C000,
      0xFFC0C040,
      0xFFC0C080,
      0xFFFFFF40,
      0xFFFFFF80,
      0xFFFFFFC0,
      0xFF004000,
      0xFF408000,
      0xFF40C000,
      0xFF80C000,
      0xFF40FF00,
      0xFF80FF00,
      0xFFC0FF00,
      0xFF008040,
      0xFF00C040,
      0xFF00C080,
      0xFF00FF40,
      0xFF00FF80,
      0xFF00FFC0,
      0xFF408040,
      0xFF00C000,
      0xFF40C040,
      0xFF80C040,
      0xFF40C080,
      0xFF80C080,
      0xFF40FF40,
      0xFF80FF40,
      0xFFC0FF40,
      0xFF40FF80,
      0xFF40FFC0,
      0xFF80FF80,
      0xFFC0FF80,
      0xFF80FFC0,
      0xFFC0FFC0,
      0xFF004040,
      0xFF408080,
      0xFF00C0C0,
      0xFF40C0C0,
      0xFF80C0C0,
      0xFF40FFFF,
      0xFF80FFFF,
      0xFFC0FFFF,
      0xFF000040,
      0xFF400080,
      0xFF4000C0,
      0xFF8000C0,
      0xFF4000FF,
      0xFF8000FF,
      0xFFC000FF,
      0xFF004080,
      0xFF0040C0,
      0xFF0080C0,
      0xFF0040FF,
      0xFF0080FF,
      0xFF00C0FF,
      0xFF404080,
      0xFF0000C0,
      0xFF4040C0,
      0xFF8040C0,
      0xFF4080C0,
      0xFF8080C0,
      0xFF4040FF,
      0xFF8040FF,
      0xFFC040FF,
      0xFF4080FF,
      0xFF40C0FF,
      0xFF8080FF,
      0xFFC080FF,
      0xFF80C0FF,
      0xFFC0C0FF,
      0xFF400040,
      0xFF804080,
      0xFFC000C0,
      0xFFC040C0,
      0xFFC080C0,
      0xFFFF40FF,
      0xFFFF80FF,
      0xFFFFC0FF
      #endregion
    };
  }
}
