/*
 * A small stack machine for evaluating expressions over Variant values. Each IL subclass is one
 * instruction whose Eval acts on a shared Stack<Variant> and on the vars array. The loaders
 * (ILVAR, ILVAL, ILCONST) push fresh copies. Each ILTYPE_X_Y conversion peeks at the top entry,
 * reads union field X and writes field Y of that same object, with no pop or push. A conversion
 * therefore needs a value already on the stack, since Stack<T>.Peek throws on an empty stack, and
 * it must follow whatever left its source field set.
 */
using System.Collections.Generic;

namespace Zalrator.ExtendedCSharpItems.Expression
{
  /// <summary>
  /// Instructions return nothing; every result is left on the stack for the next instruction.
  /// </summary>
  internal abstract class IL
  {
    public abstract void Eval (ref Variant [] vars, Stack<Variant> stack);
  }

  internal class ILVAR : IL
  {
    /// <summary>
    /// Pushes a copy, so conversions that later rewrite the top entry leave vars[0] itself
    /// unchanged. vars needs at least one element.
    /// </summary>
    public override void Eval (ref Variant [] vars, Stack<Variant> stack)
    {
      stack.Push (new Variant (vars [0]));
    }
  }

  internal class ILVAL : IL
  {
    /// <summary>
    /// Same as ILVAR but for vars[1], so vars needs at least two elements.
    /// </summary>
    public override void Eval (ref Variant [] vars, Stack<Variant> stack)
    {
      stack.Push (new Variant (vars [1]));
    }
  }

  internal class ILCONST : IL
  {
    /// <summary>
    /// The constant is held here and never pushed directly.
    /// </summary>
    private Variant C;

    public ILCONST (Variant V)
    {
      C = V;
    }

    public override void Eval (ref Variant [] vars, Stack<Variant> stack)
    {
      // A fresh copy on each Eval means repeated evaluation always starts from the same constant,
      // even though conversions mutate pushed values.
      stack.Push (new Variant (C));
    }
  }

  internal class ILTYPE_U8_BO : IL
  {
    public override void Eval (ref Variant [] vars, Stack<Variant> stack)
    {
      // Peek leaves the entry on the stack. Because Variant is a class, writing V.VAL changes the
      // stacked object in place.
      Variant V = stack.Peek ();
      // Any nonzero value becomes true. Writing bo replaces only the first byte of the union, and
      // the higher bytes keep their old contents.
      V.VAL.bo = (V.VAL.u8 == 0) ? false : true;
    }
  }

  internal class ILTYPE_U16_BO : IL
  {
    public override void Eval (ref Variant [] vars, Stack<Variant> stack)
    {
      Variant V = stack.Peek ();
      V.VAL.bo = (V.VAL.u16 == 0) ? false : true;
    }
  }

  internal class ILTYPE_U32_BO : IL
  {
    public override void Eval (ref Variant [] vars, Stack<Variant> stack)
    {
      Variant V = stack.Peek ();
      V.VAL.bo = (V.VAL.u32 == 0) ? false : true;
    }
  }

  internal class ILTYPE_U64_BO : IL
  {
    public override void Eval (ref Variant [] vars, Stack<Variant> stack)
    {
      Variant V = stack.Peek ();
      V.VAL.bo = (V.VAL.u64 == 0) ? false : true;
    }
  }

  internal class ILTYPE_S8_BO : IL
  {
    public override void Eval (ref Variant [] vars, Stack<Variant> stack)
    {
      Variant V = stack.Peek ();
      V.VAL.bo = (V.VAL.s8 == 0) ? false : true;
    }
  }

  internal class ILTYPE_S16_BO : IL
  {
    public override void Eval (ref Variant [] vars, Stack<Variant> stack)
    {
      Variant V = stack.Peek ();
      V.VAL.bo = (V.VAL.s16 == 0) ? false : true;
    }
  }

  internal class ILTYPE_S32_BO : IL
  {
    public override void Eval (ref Variant [] vars, Stack<Variant> stack)
    {
      Variant V = stack.Peek ();
      V.VAL.bo = (V.VAL.s32 == 0) ? false : true;
    }
  }

  internal class ILTYPE_S64_BO : IL
  {
    public override void Eval (ref Variant [] vars, Stack<Variant> stack)
    {
      Variant V = stack.Peek ();
      V.VAL.bo = (V.VAL.s64 == 0) ? false : true;
    }
  }

  internal class ILTYPE_R32_BO : IL
  {
    public override void Eval (ref Variant [] vars, Stack<Variant> stack)
    {
      Variant V = stack.Peek ();
      // NaN compares unequal to 0 and so becomes true, while -0.0 equals 0 and becomes false.
      V.VAL.bo = (V.VAL.r32 == 0) ? false : true;
    }
  }

  internal class ILTYPE_R64_BO : IL
  {
    public override void Eval (ref Variant [] vars, Stack<Variant> stack)
    {
      Variant V = stack.Peek ();
      V.VAL.bo = (V.VAL.r64 == 0) ? false : true;
    }
  }

  internal class ILTYPE_BO_U8 : IL
  {
    public override void Eval (ref Variant [] vars, Stack<Variant> stack)
    {
      Variant V = stack.Peek ();
      // true becomes 1 and false becomes 0.
      V.VAL.u8 = (byte) (V.VAL.bo ? 1 : 0);
    }
  }

  internal class ILTYPE_U16_U8 : IL
  {
    public override void Eval (ref Variant [] vars, Stack<Variant> stack)
    {
      Variant V = stack.Peek ();
      // Keeps the low 8 bits in an unchecked context. For example, 0x1234 becomes 0x34.
      V.VAL.u8 = (byte) V.VAL.u16;
    }
  }

  internal class ILTYPE_U32_U8 : IL
  {
    public override void Eval (ref Variant [] vars, Stack<Variant> stack)
    {
      Variant V = stack.Peek ();
      V.VAL.u8 = (byte) V.VAL.u32;
    }
  }

  internal class ILTYPE_U64_U8 : IL
  {
    public override void Eval (ref Variant [] vars, Stack<Variant> stack)
    {
      Variant V = stack.Peek ();
      V.VAL.u8 = (byte) V.VAL.u64;
    }
  }

  internal class ILTYPE_S8_U8 : IL
  {
    public override void Eval (ref Variant [] vars, Stack<Variant> stack)
    {
      Variant V = stack.Peek ();
      // Reinterprets the sign bit. For example, -1 becomes 255.
      V.VAL.u8 = (byte) V.VAL.s8;
    }
  }

  internal class ILTYPE_S16_U8 : IL
  {
    public override void Eval (ref Variant [] vars, Stack<Variant> stack)
    {
      Variant V = stack.Peek ();
      V.VAL.u8 = (byte) V.VAL.s16;
    }
  }

  internal class ILTYPE_S32_U8 : IL
  {
    public override void Eval (ref Variant [] vars, Stack<Variant> stack)
    {
      Variant V = stack.Peek ();
      V.VAL.u8 = (byte) V.VAL.s32;
    }
  }

  internal class ILTYPE_S64_U8 : IL
  {
    public override void Eval (ref Variant [] vars, Stack<Variant> stack)
    {
      Variant V = stack.Peek ();
      V.VAL.u8 = (byte) V.VAL.s64;
    }
  }

  internal class ILTYPE_R32_U8 : IL
  {
    public override void Eval (ref Variant [] vars, Stack<Variant> stack)
    {
      Variant V = stack.Peek ();
      // Truncates toward zero; for example, 3.7 becomes 3. Values outside 0..255 give an
      // unspecified result in an unchecked context.
      V.VAL.u8 = (byte) V.VAL.r32;
    }
  }

  internal class ILTYPE_R64_U8 : IL
  {
    public override void Eval (ref Variant [] vars, Stack<Variant> stack)
    {
      Variant V = stack.Peek ();
      V.VAL.u8 = (byte) V.VAL.r64;
    }
  }

  internal class ILTYPE_BO_U16 : IL
  {
    public override void Eval (ref Variant [] vars, Stack<Variant> stack)
    {
      Variant V = stack.Peek ();
      V.VAL.u16 = (ushort) (V.VAL.bo ? 1 : 0);
    }
  }

  internal class ILTYPE_U8_U16 : IL
  {
    public override void Eval (ref Variant [] vars, Stack<Variant> stack)
    {
      Variant V = stack.Peek ();
      // Zero-extends. Writing u16 rewrites both low bytes, so nothing stale from byte 1 remains.
      V.VAL.u16 = V.VAL.u8;
    }
  }

  internal class ILTYPE_U32_U16 : IL
  {
    public override void Eval (ref Variant [] vars, Stack<Variant> stack)
    {
      Variant V = stack.Peek ();
      V.VAL.u16 = (ushort) V.VAL.u32;
    }
  }

  internal class ILTYPE_U64_U16 : IL
  {
    public override void Eval (ref Variant [] vars, Stack<Variant> stack)
    {
      Variant V = stack.Peek ();
      V.VAL.u16 = (ushort) V.VAL.u64;
    }
  }

  internal class ILTYPE_S8_U16 : IL
  {
    public override void Eval (ref Variant [] vars, Stack<Variant> stack)
    {
      Variant V = stack.Peek ();
      // Goes through byte, so -1 becomes 255, zero-extended to 16 bits.
      V.VAL.u16 = (byte) V.VAL.s8;
    }
  }

  internal class ILTYPE_S16_U16 : IL
  {
    public override void Eval (ref Variant [] vars, Stack<Variant> stack)
    {
      Variant V = stack.Peek ();
      // Reinterprets the 16 bits. For example, -1 becomes 65535.
      V.VAL.u16 = (ushort) V.VAL.s16;
    }
  }

  internal class ILTYPE_S32_U16 : IL
  {
    public override void Eval (ref Variant [] vars, Stack<Variant> stack)
    {
      Variant V = stack.Peek ();
      V.VAL.u16 = (ushort) V.VAL.s32;
    }
  }

  internal class ILTYPE_S64_U16 : IL
  {
    public override void Eval (ref Variant [] vars, Stack<Variant> stack)
    {
      Variant V = stack.Peek ();
      V.VAL.u16 = (ushort) V.VAL.s64;
    }
  }

  internal class ILTYPE_R32_U16 : IL
  {
    public override void Eval (ref Variant [] vars, Stack<Variant> stack)
    {
      Variant V = stack.Peek ();
      // Truncates toward zero. Results for values outside the ushort range are unspecified in an
      // unchecked context.
      V.VAL.u16 = (ushort) V.VAL.r32;
    }
  }

  internal class ILTYPE_R64_U16 : IL
  {
    public override void Eval (ref Variant [] vars, Stack<Variant> stack)
    {
      Variant V = stack.Peek ();
      V.VAL.u16 = (ushort) V.VAL.r64;
    }
  }

  internal class ILTYPE_BO_U32 : IL
  {
    public override void Eval (ref Variant [] vars, Stack<Variant> stack)
    {
      Variant V = stack.Peek ();
      V.VAL.u32 = (uint) (V.VAL.bo ? 1 : 0);
    }
  }

  internal class ILTYPE_U8_U32 : IL
  {
    public override void Eval (ref Variant [] vars, Stack<Variant> stack)
    {
      Variant V = stack.Peek ();
      V.VAL.u32 = V.VAL.u8;
    }
  }

  internal class ILTYPE_U16_U32 : IL
  {
    public override void Eval (ref Variant [] vars, Stack<Variant> stack)
    {
      Variant V = stack.Peek ();
      V.VAL.u32 = V.VAL.u16;
    }
  }

  internal class ILTYPE_U64_U32 : IL
  {
    public override void Eval (ref Variant [] vars, Stack<Variant> stack)
    {
      Variant V = stack.Peek ();
      V.VAL.u32 = (uint) V.VAL.u64;
    }
  }

  internal class ILTYPE_S8_U32 : IL
  {
    public override void Eval (ref Variant [] vars, Stack<Variant> stack)
    {
      Variant V = stack.Peek ();
      // Goes through byte, so -1 becomes 255 here as well.
      V.VAL.u32 = (byte) V.VAL.s8;
    }
  }

  internal class ILTYPE_S16_U32 : IL
  {
    public override void Eval (ref Variant [] vars, Stack<Variant> stack)
    {
      Variant V = stack.Peek ();
      // Goes through ushort, so -1 becomes 65535.
      V.VAL.u32 = (ushort) V.VAL.s16;
    }
  }

  internal class ILTYPE_S32_U32 : IL
  {
    public override void Eval (ref Variant [] vars, Stack<Variant> stack)
    {
      Variant V = stack.Peek ();
      // Reinterprets the 32 bits. For example, -1 becomes 0xFFFFFFFF.
      V.VAL.u32 = (uint) V.VAL.s32;
    }
  }

  internal class ILTYPE_S64_U32 : IL
  {
    public override void Eval (ref Variant [] vars, Stack<Variant> stack)
    {
      Variant V = stack.Peek ();
      V.VAL.u32 = (uint) V.VAL.s64;
    }
  }

  internal class ILTYPE_R32_U32 : IL
  {
    public override void Eval (ref Variant [] vars, Stack<Variant> stack)
    {
      Variant V = stack.Peek ();
      V.VAL.u32 = (uint) V.VAL.r32;
    }
  }

  internal class ILTYPE_R64_U32 : IL
  {
    public override void Eval (ref Variant [] vars, Stack<Variant> stack)
    {
      Variant V = stack.Peek ();
      // Truncates toward zero, like the other real-to-integer conversions.
      V.VAL.u32 = (uint) V.VAL.r64;
    }
  }

  internal class ILTYPE_BO_U64 : IL
  {
    public override void Eval (ref Variant [] vars, Stack<Variant> stack)
    {
      Variant V = stack.Peek ();
      // Writes all eight bytes, so the whole union ends up holding exactly 0 or 1.
      V.VAL.u64 = (ulong) (V.VAL.bo ? 1 : 0);
    }
  }

  internal class ILTYPE_U8_U64 : IL
  {
    public override void Eval (ref Variant [] vars, Stack<Variant> stack)
    {
      Variant V = stack.Peek ();
      // Zero-extends across the full eight bytes.
      V.VAL.u64 = V.VAL.u8;
    }
  }

  internal class ILTYPE_U16_U64 : IL
  {
    public override void Eval (ref Variant [] vars, Stack<Variant> stack)
    {
      Variant V = stack.Peek ();
      V.VAL.u64 = V.VAL.u16;
    }
  }
}
