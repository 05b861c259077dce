/*
 * Implements typed arithmetic, bitwise and shift operators for an evaluation stack of Variant
 * values, one IL subclass per operation and operand type. The suffix (BO, U8 to U64, S8 to S64,
 * R32, R64) picks which VAL field is read and written. Binary operators pop the right operand from
 * the top and peek the left one under it, so the caller must push the left operand first. The
 * result is written into the peeked Variant's VAL field instead of a new Variant being pushed.
 * Unary operators only peek.
 */
using System.Collections.Generic;

namespace Zalrator.ExtendedCSharpItems.Expression
{
	/// <summary>
	/// Single-precision multiply; overflow follows IEEE rules and gives infinity rather than an
	/// exception, e.g. 3e38f * 10f becomes +Infinity.
	/// </summary>
	class ILMUL_R32 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			// Pop before Peek: b is the right operand, pushed last, while a stays in the stack, so
			// the depth drops by one.
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			// The product goes into a's r32 field; nothing is pushed back.
			a.VAL.r32 = a.VAL.r32 * b.VAL.r32;
		}
	}

	/// <summary>
	/// Double-precision counterpart of the r32 multiply, with the same pop and peek order.
	/// </summary>
	class ILMUL_R64 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			a.VAL.r64 = a.VAL.r64 * b.VAL.r64;
		}
	}

	/// <summary>
	/// Combines the bo fields as a OR NOT b: when b is false the result is true whatever a holds;
	/// when b is true the result is a.
	/// </summary>
	class ILDIV_BO : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			a.VAL.bo = a.VAL.bo | !b.VAL.bo;
		}
	}

	class ILDIV_U8 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();
			try
			{
				// Both bytes are promoted to int before dividing; the quotient is never larger
				// than a, so the cast back keeps the whole value, e.g. 200 / 7 = 28.
				a.VAL.u8 = unchecked((byte)(a.VAL.u8 / b.VAL.u8));
			}
			catch
			{
				// Reached when the divisor is zero, which throws DivideByZeroException; the result
				// is then pinned to 255.
				a.VAL.u8 = byte.MaxValue;
			}
		}
	}

	/// <summary>
	/// Same rule as the u8 division: zero divisor yields ushort.MaxValue, otherwise the int
	/// quotient is cast back.
	/// </summary>
	class ILDIV_U16 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			try
			{
				a.VAL.u16 = unchecked((ushort)(a.VAL.u16 / b.VAL.u16));
			}
			catch
			{
				a.VAL.u16 = ushort.MaxValue;
			}
		}
	}

	class ILDIV_U32 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			try
			{
				// Plain uint division with no promotion; a zero divisor throws and is caught
				// below.
				a.VAL.u32 = a.VAL.u32 / b.VAL.u32;
			}
			catch
			{
				a.VAL.u32 = uint.MaxValue;
			}
		}
	}

	/// <summary>
	/// Unsigned 64-bit division; a zero divisor gives ulong.MaxValue.
	/// </summary>
	class ILDIV_U64 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			try
			{
				a.VAL.u64 = a.VAL.u64 / b.VAL.u64;
			}
			catch
			{
				a.VAL.u64 = ulong.MaxValue;
			}
		}
	}

	class ILDIV_S8 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			try
			{
				// Promotion to int means -128 / -1 gives 128, which the unchecked cast turns into
				// -128 with no exception; only a zero divisor reaches the catch and gives 127.
				a.VAL.s8 = unchecked((sbyte)(a.VAL.s8 / b.VAL.s8));
			}
			catch
			{
				a.VAL.s8 = sbyte.MaxValue;
			}
		}
	}

	class ILDIV_S16 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			try
			{
				// As with s8, -32768 / -1 becomes 32768 in int and wraps to -32768 on the cast; a
				// zero divisor gives 32767.
				a.VAL.s16 = unchecked((short)(a.VAL.s16 / b.VAL.s16));
			}
			catch
			{
				a.VAL.s16 = short.MaxValue;
			}
		}
	}

	class ILDIV_S32 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			try
			{
				// No promotion here, so both a zero divisor and int.MinValue / -1 throw
				// (DivideByZeroException and OverflowException), and both land in the catch as
				// int.MaxValue.
				a.VAL.s32 = a.VAL.s32 / b.VAL.s32;
			}
			catch
			{
				a.VAL.s32 = int.MaxValue;
			}
		}
	}

	class ILDIV_S64 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			try
			{
				// Same as s32 for long: zero divisor and long.MinValue / -1 both end as
				// long.MaxValue.
				a.VAL.s64 = a.VAL.s64 / b.VAL.s64;
			}
			catch
			{
				a.VAL.s64 = long.MaxValue;
			}
		}
	}

	class ILDIV_R32 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			// Float division needs no catch: 1f / 0f gives +Infinity, -1f / 0f gives -Infinity and
			// 0f / 0f gives NaN.
			a.VAL.r32 = a.VAL.r32 / b.VAL.r32;
		}
	}

	class ILDIV_R64 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			// Double division with the same IEEE results for a zero divisor as the r32 case.
			a.VAL.r64 = a.VAL.r64 / b.VAL.r64;
		}
	}

	class ILREM_BO : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			// b is still popped so the stack depth matches other binary operators; the bo result
			// is always false.
			a.VAL.bo = false;
		}
	}

	class ILREM_U8 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();
			try
			{
				// A remainder is always below the divisor, so the cast back to byte keeps the
				// value, e.g. 7 % 3 = 1; a zero divisor throws and gives 255.
				a.VAL.u8 = unchecked((byte)(a.VAL.u8 % b.VAL.u8));
			}
			catch
			{
				a.VAL.u8 = byte.MaxValue;
			}
		}
	}

	class ILREM_U16 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			try
			{
				// Same as the u8 remainder: zero divisor yields ushort.MaxValue.
				a.VAL.u16 = unchecked((ushort)(a.VAL.u16 % b.VAL.u16));
			}
			catch
			{
				a.VAL.u16 = ushort.MaxValue;
			}
		}
	}

	class ILREM_U32 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			try
			{
				// Unsigned 32-bit remainder; zero divisor yields uint.MaxValue.
				a.VAL.u32 = a.VAL.u32 % b.VAL.u32;
			}
			catch
			{
				a.VAL.u32 = uint.MaxValue;
			}
		}
	}

	class ILREM_U64 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			try
			{
				// Unsigned 64-bit remainder; zero divisor yields ulong.MaxValue.
				a.VAL.u64 = a.VAL.u64 % b.VAL.u64;
			}
			catch
			{
				a.VAL.u64 = ulong.MaxValue;
			}
		}
	}

	class ILREM_S8 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			try
			{
				// The sign follows the dividend, e.g. -7 % 3 = -1; -128 % -1 is computed in int as
				// 0 without throwing, so only a zero divisor gives 127.
				a.VAL.s8 = unchecked((sbyte)(a.VAL.s8 % b.VAL.s8));
			}
			catch
			{
				a.VAL.s8 = sbyte.MaxValue;
			}
		}
	}

	class ILREM_S16 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			try
			{
				// Behaves like the s8 remainder with short bounds; a zero divisor gives 32767.
				a.VAL.s16 = unchecked((short)(a.VAL.s16 % b.VAL.s16));
			}
			catch
			{
				a.VAL.s16 = short.MaxValue;
			}
		}
	}

	class ILREM_S32 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			try
			{
				// In C#, int.MinValue % -1 throws OverflowException just like the division does;
				// that case and a zero divisor both become int.MaxValue.
				a.VAL.s32 = a.VAL.s32 % b.VAL.s32;
			}
			catch
			{
				a.VAL.s32 = int.MaxValue;
			}
		}
	}

	class ILREM_S64 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			try
			{
				// Same as s32 with long bounds; failures become long.MaxValue.
				a.VAL.s64 = a.VAL.s64 % b.VAL.s64;
			}
			catch
			{
				a.VAL.s64 = long.MaxValue;
			}
		}
	}

	class ILREM_R32 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			// IEEE remainder: the sign follows the dividend, 5.5f % 2f = 1.5f, and any value % 0f
			// gives NaN, so no catch is needed.
			a.VAL.r32 = a.VAL.r32 % b.VAL.r32;
		}
	}

	class ILREM_R64 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			// Double remainder with the same NaN result for a zero divisor.
			a.VAL.r64 = a.VAL.r64 % b.VAL.r64;
		}
	}

	class ILANEG_BO : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
		}
	}

	class ILANEG_U8 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant a = stack.Peek();
			// Two's-complement negation, computed in int and truncated: 1 gives ~1 + 1 = -1, which
			// casts to 255; 0 stays 0.
			a.VAL.u8 = unchecked((byte)(~a.VAL.u8 + 1));
		}
	}

	class ILANEG_U16 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant a = stack.Peek();
			// Same technique as u8: 1 becomes 65535 and 0 stays 0.
			a.VAL.u16 = unchecked((ushort)(~a.VAL.u16 + 1));
		}
	}

	class ILANEG_U32 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant a = stack.Peek();
			// Stays in uint, e.g. 5 becomes 4294967291; for 0, ~0 + 1 overflows and sits outside
			// any unchecked block, so it wraps to 0 only when the build does not enable overflow
			// checking.
			a.VAL.u32 = ~a.VAL.u32 + 1;
		}
	}

	class ILANEG_U64 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant a = stack.Peek();
			// 64-bit form of the same complement-plus-one; the 0 case depends on the build's
			// overflow setting in the same way.
			a.VAL.u64 = ~a.VAL.u64 + 1;
		}
	}

	class ILANEG_S8 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant a = stack.Peek();
			// -(-128) is 128 in int and the unchecked cast turns it back into -128; every other
			// value simply changes sign.
			a.VAL.s8 = unchecked((sbyte)(-a.VAL.s8));
		}
	}

	class ILANEG_S16 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant a = stack.Peek();
			a.VAL.s16 = unchecked((short)(-a.VAL.s16));
		}
	}

	class ILANEG_S32 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant a = stack.Peek();
			// unchecked keeps -int.MinValue from throwing; it stays int.MinValue.
			a.VAL.s32 = unchecked(-a.VAL.s32);
		}
	}

	class ILANEG_S64 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant a = stack.Peek();
			// Same as s32: long.MinValue negates to itself.
			a.VAL.s64 = unchecked(-a.VAL.s64);
		}
	}


	class ILANEG_R32 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant a = stack.Peek();
			// Flips the sign bit: 0f becomes -0f and NaN stays NaN.
			a.VAL.r32 = -a.VAL.r32;
		}
	}

	class ILANEG_R64 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant a = stack.Peek();
			// Double version; infinities swap sign.
			a.VAL.r64 = -a.VAL.r64;
		}
	}

	class ILBAND_BO : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			// The non-short-circuit & on bool is true only when both bo fields are true.
			a.VAL.bo = a.VAL.bo & b.VAL.bo;
		}
	}

	class ILBAND_U8 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			// Operators on byte yield int, so the cast is needed to store back; AND of two bytes
			// never exceeds 255.
			a.VAL.u8 = unchecked((byte)(a.VAL.u8 & b.VAL.u8));
		}
	}

	class ILBAND_U16 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			a.VAL.u16 = unchecked((ushort)(a.VAL.u16 & b.VAL.u16));
		}
	}

	class ILBAND_U32 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			a.VAL.u32 = a.VAL.u32 & b.VAL.u32;
		}
	}

	class ILBAND_U64 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			a.VAL.u64 = a.VAL.u64 & b.VAL.u64;
		}
	}

	class ILBAND_S8 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			// Operands are sign-extended to int first, but the low byte after the cast equals a
			// bytewise AND, e.g. -1 & 15 = 15.
			a.VAL.s8 = unchecked((sbyte)(a.VAL.s8 & b.VAL.s8));
		}
	}

	class ILBAND_S16 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			a.VAL.s16 = unchecked((short)(a.VAL.s16 & b.VAL.s16));
		}
	}

	class ILBAND_S32 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			a.VAL.s32 = a.VAL.s32 & b.VAL.s32;
		}
	}

	class ILBAND_S64 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			a.VAL.s64 = a.VAL.s64 & b.VAL.s64;
		}
	}

	class ILBOR_BO : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			// True when either bo field is true.
			a.VAL.bo = a.VAL.bo | b.VAL.bo;
		}
	}

	class ILBOR_U8 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			// OR of two bytes fits in a byte, e.g. 0xF0 | 0x0F = 0xFF; the cast only undoes the
			// promotion to int.
			a.VAL.u8 = unchecked((byte)(a.VAL.u8 | b.VAL.u8));
		}
	}

	class ILBOR_U16 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			a.VAL.u16 = unchecked((ushort)(a.VAL.u16 | b.VAL.u16));
		}
	}

	class ILBOR_U32 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			a.VAL.u32 = a.VAL.u32 | b.VAL.u32;
		}
	}

	class ILBOR_U64 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			a.VAL.u64 = a.VAL.u64 | b.VAL.u64;
		}
	}

	class ILBOR_S8 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			// Sign extension does not change the low byte, e.g. -128 | 1 = -127.
			a.VAL.s8 = unchecked((sbyte)(a.VAL.s8 | b.VAL.s8));
		}
	}

	class ILBOR_S16 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			a.VAL.s16 = unchecked((short)(a.VAL.s16 | b.VAL.s16));
		}
	}

	class ILBOR_S32 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			a.VAL.s32 = a.VAL.s32 | b.VAL.s32;
		}
	}

	class ILBOR_S64 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			a.VAL.s64 = a.VAL.s64 | b.VAL.s64;
		}
	}

	class ILBXOR_BO : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			// True when exactly one of the two bo fields is true.
			a.VAL.bo = a.VAL.bo ^ b.VAL.bo;
		}
	}

	class ILBXOR_U8 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			// e.g. 0xF0 ^ 0xFF = 0x0F; the cast undoes the promotion to int.
			a.VAL.u8 = unchecked((byte)(a.VAL.u8 ^ b.VAL.u8));
		}
	}

	class ILBXOR_U16 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			a.VAL.u16 = unchecked((ushort)(a.VAL.u16 ^ b.VAL.u16));
		}
	}

	class ILBXOR_U32 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			a.VAL.u32 = a.VAL.u32 ^ b.VAL.u32;
		}
	}

	class ILBXOR_U64 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			a.VAL.u64 = a.VAL.u64 ^ b.VAL.u64;
		}
	}

	class ILBXOR_S8 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			a.VAL.s8 = unchecked((sbyte)(a.VAL.s8 ^ b.VAL.s8));
		}
	}

	class ILBXOR_S16 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			a.VAL.s16 = unchecked((short)(a.VAL.s16 ^ b.VAL.s16));
		}
	}

	class ILBXOR_S32 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			a.VAL.s32 = a.VAL.s32 ^ b.VAL.s32;
		}
	}

	class ILBXOR_S64 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			a.VAL.s64 = a.VAL.s64 ^ b.VAL.s64;
		}
	}

	class ILBNEG_BO : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant a = stack.Peek();

			// Logical NOT of the bo field; on bool this matches a bitwise complement.
			a.VAL.bo = !a.VAL.bo;
		}
	}

	class ILBNEG_U8 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant a = stack.Peek();
			// ~ on a byte gives an int equal to -(x+1); the cast keeps the low 8 bits, so 15
			// becomes -16 and then 240.
			a.VAL.u8 = unchecked((byte)(~a.VAL.u8));
		}
	}

	class ILBNEG_U16 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant a = stack.Peek();
			a.VAL.u16 = unchecked((ushort)(~a.VAL.u16));
		}
	}

	class ILBNEG_U32 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant a = stack.Peek();
			// No promotion for uint, so the complement is stored as is, e.g. 0 becomes
			// uint.MaxValue.
			a.VAL.u32 = ~a.VAL.u32;
		}
	}

	class ILBNEG_U64 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant a = stack.Peek();
			a.VAL.u64 = ~a.VAL.u64;
		}
	}

	class ILBNEG_S8 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant a = stack.Peek();
			// For signed values ~x equals -x - 1: 0 becomes -1 and 127 becomes -128.
			a.VAL.s8 = unchecked((sbyte)(~a.VAL.s8));
		}
	}

	class ILBNEG_S16 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant a = stack.Peek();
			a.VAL.s16 = unchecked((short)(~a.VAL.s16));
		}
	}

	class ILBNEG_S32 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant a = stack.Peek();
			a.VAL.s32 = ~a.VAL.s32;
		}
	}

	class ILBNEG_S64 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant a = stack.Peek();
			a.VAL.s64 = ~a.VAL.s64;
		}
	}

	class ILLEFT_BO : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			// The shift count is read from b's u8 field; any nonzero count makes bo false, and a
			// count of 0 leaves it as is.
			if(b.VAL.u8 != 0)
				a.VAL.bo = false;
		}
	}

	class ILLEFT_U8 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			// The shift runs in int, whose count is masked to its low 5 bits, and the cast then
			// keeps 8 bits: 1 << 8 = 256 gives 0, but 1 << 33 shifts by 1 and gives 2.
			a.VAL.u8 = unchecked((byte)(a.VAL.u8 << b.VAL.u8));
		}
	}

	class ILLEFT_U16 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			// Same promotion and masking as u8, e.g. 1 << 16 = 65536 gives 0.
			a.VAL.u16 = unchecked((ushort)(a.VAL.u16 << b.VAL.u8));
		}
	}

	class ILLEFT_U32 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			// uint shifts mask the count to 0 through 31, so 1 << 32 returns 1; unlike the right
			// shifts, no count is clamped to zero here.
			a.VAL.u32 = a.VAL.u32 << b.VAL.u8;
		}
	}

	class ILLEFT_U64 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			// ulong shifts mask the count to 0 through 63, so a count of 64 leaves the value
			// unchanged.
			a.VAL.u64 = a.VAL.u64 << b.VAL.u8;
		}
	}

	class ILLEFT_S8 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			// Bits shifted into the sign position wrap on the cast: 64 << 1 = 128 becomes -128.
			a.VAL.s8 = unchecked((sbyte)(a.VAL.s8 << b.VAL.u8));
		}
	}

	class ILLEFT_S16 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			a.VAL.s16 = unchecked((short)(a.VAL.s16 << b.VAL.u8));
		}
	}

	class ILLEFT_S32 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			// int shift with the count masked to 0 through 31.
			a.VAL.s32 = a.VAL.s32 << b.VAL.u8;
		}
	}

	class ILLEFT_S64 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			// long shift with the count masked to 0 through 63.
			a.VAL.s64 = a.VAL.s64 << b.VAL.u8;
		}
	}

	class ILRIGHT_BO : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			// Same rule as the bool left shift: a nonzero u8 count makes bo false.
			if (b.VAL.u8 != 0)
				a.VAL.bo = false;
		}
	}

	class ILRIGHT_U8 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			// Counts of 8 or more give 0. The int shift alone would mask the count, so 200 >> 32
			// would shift by 0 and return 200.
			if (b.VAL.u8 >= sizeof(byte) * 8)
			{
				a.VAL.u8 = 0;
			}
			else
			{
				a.VAL.u8 = unchecked((byte)(a.VAL.u8 >> b.VAL.u8));
			}
		}
	}

	class ILRIGHT_U16 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			// Counts of 16 or more give 0 for the same masking reason as u8.
			if (b.VAL.u8 >= sizeof(ushort) * 8)
			{
				a.VAL.u16 = 0;
			}
			else
			{
				a.VAL.u16 = unchecked((ushort)(a.VAL.u16 >> b.VAL.u8));
			}
		}
	}

	class ILRIGHT_U32 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			// Needed because uint >> 32 masks the count to 0 and would return a unchanged instead
			// of 0.
			if (b.VAL.u8 >= sizeof(uint) * 8)
			{
				a.VAL.u32 = 0;
			}
			else
			{
				a.VAL.u32 = a.VAL.u32 >> b.VAL.u8;
			}
		}
	}

	class ILRIGHT_U64 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			// ulong shifts mask to 0 through 63, so counts of 64 or more are forced to 0 here.
			if (b.VAL.u8 >= sizeof(ulong) * 8)
			{
				a.VAL.u64 = 0;
			}
			else
			{
				a.VAL.u64 = a.VAL.u64 >> b.VAL.u8;
			}
		}
	}

	class ILRIGHT_S8 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant b = stack.Pop();
			Variant a = stack.Peek();

			// Counts of 8 or more give 0 even for negative values, while a count of 7 on -128
			// gives -1 through sign extension.
			if (b.VAL.u8 >= sizeof(sbyte) * 8)
			{
				a.VAL.s8 = 0;
			}
			else
			{
				// The shift is arithmetic, so the sign is kept, e.g. -64 >> 2 = -16.
				a.VAL.s8 = unchecked((sbyte)(a.VAL.s8 >> b.VAL.u8));
			}
		}
	}
}
