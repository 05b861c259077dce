/*
 * Holds one value that can be read as bool, any signed or unsigned integer width, or float and
 * double. All views overlap the same bytes, and no type tag is stored. The IL instructions decide
 * which field to read. Variant wraps the union in a class so a stacked entry can be rewritten in
 * place after Peek.
 */
namespace Zalrator.ExtendedCSharpItems.Expression
{
  /// <summary>
  /// Every field starts at offset 0, so the struct is as large as its widest field (eight bytes).
  /// Writing a narrower field replaces only its own bytes.
  /// </summary>
  [System.Runtime.InteropServices.StructLayout (System.Runtime.InteropServices.LayoutKind.Explicit)]
  internal struct VariantBase
  {
    [System.Runtime.InteropServices.FieldOffset (0)]
    public bool bo;

    [System.Runtime.InteropServices.FieldOffset (0)]
    public byte u8;
    [System.Runtime.InteropServices.FieldOffset (0)]
    public ushort u16;
    [System.Runtime.InteropServices.FieldOffset (0)]
    public uint u32;
    [System.Runtime.InteropServices.FieldOffset (0)]
    public ulong u64;

    [System.Runtime.InteropServices.FieldOffset (0)]
    public sbyte s8;
    [System.Runtime.InteropServices.FieldOffset (0)]
    public short s16;
    [System.Runtime.InteropServices.FieldOffset (0)]
    public int s32;
    [System.Runtime.InteropServices.FieldOffset (0)]
    public long s64;

    [System.Runtime.InteropServices.FieldOffset (0)]
    public float r32;
    [System.Runtime.InteropServices.FieldOffset (0)]
    public double r64;
  }

  internal class Variant
  {
    public VariantBase VAL;

    public Variant ()
    {
      VAL = new VariantBase ();
    }

    public Variant (Variant V)
    {
      // VAL is a struct, so assignment copies all its bytes, and the new Variant is independent of
      // V.
      VAL = V.VAL;
    }

    public Variant (bool value)
    {
      // Each typed constructor writes only its own field's bytes. The rest stay zero from default
      // field initialization.
      VAL.bo = value;
    }

    public Variant (byte value)
    {
      VAL.u8 = value;
    }

    public Variant (ushort value)
    {
      VAL.u16 = value;
    }

    public Variant (uint value)
    {
      VAL.u32 = value;
    }

    public Variant (ulong value)
    {
      VAL.u64 = value;
    }

    public Variant (sbyte value)
    {
      VAL.s8 = value;
    }

    public Variant (short value)
    {
      VAL.s16 = value;
    }

    public Variant (int value)
    {
      VAL.s32 = value;
    }

    public Variant (long value)
    {
      VAL.s64 = value;
    }

    public Variant (float value)
    {
      VAL.r32 = value;
    }

    public Variant (double value)
    {
      VAL.r64 = value;
    }
  }
}
