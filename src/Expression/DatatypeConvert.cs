/*
 * Converts the entry on top of the evaluation stack from one value type to another in place. Each
 * Eval reads a source field of VAL on the entry returned by Peek and writes a target field of that
 * same entry, so the stack depth is unchanged. The stack must not be empty, or Stack<T> throws
 * InvalidOperationException, and the source field must hold the entry's current value. Narrowing
 * integer conversions keep the low bits, and widening from a signed source sign-extends. Boolean
 * sources give 1 or 0, and floating-point to integer conversions truncate toward zero.
 */
using System.Collections.Generic;

namespace Zalrator.ExtendedCSharpItems.Expression {
	class ILTYPE_U32_U64 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			// A 32-bit unsigned value widens with zero fill, so 4294967295 stays 4294967295.
			peeked.VAL.u64 = peeked.VAL.u32;
		}
	}
	
	class ILTYPE_S8_U64 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			// The byte cast comes before widening, so the sign bit is not extended: -1 becomes
			// 255, not the all-ones 64-bit value.
			peeked.VAL.u64 = (byte) peeked.VAL.s8;
		}
	}
	
	class ILTYPE_S16_U64 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			// The same zero fill happens at 16 bits: -1 becomes 65535.
			peeked.VAL.u64 = (ushort) peeked.VAL.s16;
		}
	}
	
	class ILTYPE_S32_U64 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			// Because the value passes through uint first, -1 becomes 4294967295 here.
			peeked.VAL.u64 = (uint) peeked.VAL.s32;
		}
	}
	
	class ILTYPE_S64_U64 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			// Only the full 64-bit case reinterprets every bit: -1 becomes 18446744073709551615.
			peeked.VAL.u64 = (ulong) peeked.VAL.s64;
		}
	}
	
	class ILTYPE_R32_U64 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			// The fraction is dropped, so 3.9 gives 3. In an unchecked context, negative, NaN or
			// too-large values give an unspecified result.
			peeked.VAL.u64 = (ulong) peeked.VAL.r32;
		}
	}
	
	class ILTYPE_R64_U64 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			peeked.VAL.u64 = (ulong) peeked.VAL.r64;
		}
	}
	
	class ILTYPE_BO_S8 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			// True becomes 1 and false becomes 0, and the boolean conversions to the other target
			// types below follow the same rule.
			peeked.VAL.s8 = peeked.VAL.bo ? (sbyte) 1 : (sbyte) 0;
		}
	}
	
	class ILTYPE_U8_S8 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			// The bit pattern is kept, so unsigned 200 reads back as -56.
			peeked.VAL.s8 = (sbyte) peeked.VAL.u8;
		}
	}
	
	class ILTYPE_U16_S8 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			// Only the low 8 bits are kept. For example, 0x1280 gives 0x80, which is -128.
			peeked.VAL.s8 = (sbyte) peeked.VAL.u16;
		}
	}
	
	class ILTYPE_U32_S8 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			// Only the low 8 bits survive: 0x1FF becomes 0xFF, which is -1.
			peeked.VAL.s8 = (sbyte) peeked.VAL.u32;
		}
	}
	
	class ILTYPE_U64_S8 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			peeked.VAL.s8 = (sbyte) peeked.VAL.u64;
		}
	}
	
	class ILTYPE_S16_S8 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			// Signed narrowing also keeps the low byte: 300 becomes 44, and -129 becomes 127.
			peeked.VAL.s8 = (sbyte) peeked.VAL.s16;
		}
	}
	
	class ILTYPE_S32_S8 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			peeked.VAL.s8 = (sbyte) peeked.VAL.s32;
		}
	}
	
	class ILTYPE_S64_S8 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			peeked.VAL.s8 = (sbyte) peeked.VAL.s64;
		}
	}
	
	class ILTYPE_R32_S8 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			// The value is truncated toward zero, so -2.7 gives -2. Values outside -128 to 127
			// give an unspecified result in an unchecked context.
			peeked.VAL.s8 = (sbyte) peeked.VAL.r32;
		}
	}
	
	class ILTYPE_R64_S8 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			peeked.VAL.s8 = (sbyte) peeked.VAL.r64;
		}
	}
	
	class ILTYPE_BO_S16 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			peeked.VAL.s16 = peeked.VAL.bo ? (short) 1 : (short) 0;
		}
	}
	
	class ILTYPE_U8_S16 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			// An unsigned byte always fits in a short, so 255 stays 255 with no cast.
			peeked.VAL.s16 = peeked.VAL.u8;
		}
	}
	
	class ILTYPE_U16_S16 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			// Values above 32767 wrap to negative: 40000 becomes -25536.
			peeked.VAL.s16 = (short) peeked.VAL.u16;
		}
	}
	
	class ILTYPE_U32_S16 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			// The low 16 bits are kept: 0x12345 becomes 0x2345, which is 9029.
			peeked.VAL.s16 = (short) peeked.VAL.u32;
		}
	}
	
	class ILTYPE_U64_S16 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			peeked.VAL.s16 = (short) peeked.VAL.u64;
		}
	}
	
	class ILTYPE_S8_S16 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			// Widening from a signed type sign-extends, so -5 stays -5.
			peeked.VAL.s16 = peeked.VAL.s8;
		}
	}
	
	class ILTYPE_S32_S16 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			peeked.VAL.s16 = (short) peeked.VAL.s32;
		}
	}
	
	class ILTYPE_S64_S16 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			peeked.VAL.s16 = (short) peeked.VAL.s64;
		}
	}
	
	class ILTYPE_R32_S16 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			peeked.VAL.s16 = (short) peeked.VAL.r32;
		}
	}
	
	class ILTYPE_R64_S16 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			peeked.VAL.s16 = (short) peeked.VAL.r64;
		}
	}
	
	class ILTYPE_BO_S32 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			peeked.VAL.s32 = peeked.VAL.bo ? 1 : 0;
		}
	}
	
	class ILTYPE_U8_S32 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			peeked.VAL.s32 = peeked.VAL.u8;
		}
	}
	
	class ILTYPE_U16_S32 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			peeked.VAL.s32 = peeked.VAL.u16;
		}
	}
	
	class ILTYPE_U32_S32 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			// The bits are reinterpreted: 4294967295 becomes -1, and 2147483648 becomes
			// -2147483648.
			peeked.VAL.s32 = (int) peeked.VAL.u32;
		}
	}
	
	class ILTYPE_U64_S32 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			// The upper 32 bits are dropped: 5000000000 becomes 705032704.
			peeked.VAL.s32 = (int) peeked.VAL.u64;
		}
	}
	
	class ILTYPE_S8_S32 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			peeked.VAL.s32 = peeked.VAL.s8;
		}
	}
	
	class ILTYPE_S16_S32 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			peeked.VAL.s32 = peeked.VAL.s16;
		}
	}
	
	class ILTYPE_S64_S32 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			// Only the low 32 bits are kept, so 4294967296 becomes 0 and 4294967295 becomes -1.
			peeked.VAL.s32 = (int) peeked.VAL.s64;
		}
	}
	
	class ILTYPE_R32_S32 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			// This truncates toward zero like the other float-to-integer conversions: 1.5 gives 1,
			// and -1.5 gives -1.
			peeked.VAL.s32 = (int) peeked.VAL.r32;
		}
	}
	
	class ILTYPE_R64_S32 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			peeked.VAL.s32 = (int) peeked.VAL.r64;
		}
	}
	
	class ILTYPE_BO_S64 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			peeked.VAL.s64 = peeked.VAL.bo ? 1 : 0;
		}
	}
	
	class ILTYPE_U8_S64 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			peeked.VAL.s64 = peeked.VAL.u8;
		}
	}
	
	class ILTYPE_U16_S64 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			peeked.VAL.s64 = peeked.VAL.u16;
		}
	}
	
	class ILTYPE_U32_S64 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			peeked.VAL.s64 = peeked.VAL.u32;
		}
	}
	
	class ILTYPE_U64_S64 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			// Values of 2^63 and above become negative: 9223372036854775808 becomes
			// -9223372036854775808.
			peeked.VAL.s64 = (long) peeked.VAL.u64;
		}
	}
	
	class ILTYPE_S8_S64 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			peeked.VAL.s64 = peeked.VAL.s8;
		}
	}
	
	class ILTYPE_S16_S64 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			peeked.VAL.s64 = peeked.VAL.s16;
		}
	}
	
	class ILTYPE_S32_S64 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			peeked.VAL.s64 = peeked.VAL.s32;
		}
	}
	
	class ILTYPE_R32_S64 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			peeked.VAL.s64 = (long) peeked.VAL.r32;
		}
	}
	
	class ILTYPE_R64_S64 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			peeked.VAL.s64 = (long) peeked.VAL.r64;
		}
	}
	
	class ILTYPE_BO_R32 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			// The int 1 or 0 is implicitly widened to float 1.0 or 0.0.
			peeked.VAL.r32 = peeked.VAL.bo ? 1 : 0;
		}
	}
	
	class ILTYPE_U8_R32 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			peeked.VAL.r32 = peeked.VAL.u8;
		}
	}
	
	class ILTYPE_U16_R32 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			peeked.VAL.r32 = peeked.VAL.u16;
		}
	}
	
	class ILTYPE_U32_R32 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			// A float has a 24-bit significand, so large values round: 16777217 becomes 16777216.
			peeked.VAL.r32 = peeked.VAL.u32;
		}
	}
	
	class ILTYPE_U64_R32 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			peeked.VAL.r32 = peeked.VAL.u64;
		}
	}
	
	class ILTYPE_S8_R32 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			peeked.VAL.r32 = peeked.VAL.s8;
		}
	}
	
	class ILTYPE_S16_R32 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			peeked.VAL.r32 = peeked.VAL.s16;
		}
	}
	
	class ILTYPE_S32_R32 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			peeked.VAL.r32 = peeked.VAL.s32;
		}
	}
	
	class ILTYPE_S64_R32 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			// A 64-bit integer rounds to the nearest float, so magnitudes above 2^24 can lose
			// their low digits.
			peeked.VAL.r32 = peeked.VAL.s64;
		}
	}
	
	class ILTYPE_R64_R32 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			// Narrowing to float rounds to the nearest value, and magnitudes beyond float's range
			// become infinity: 1e40 gives positive infinity.
			peeked.VAL.r32 = (float) peeked.VAL.r64;
		}
	}
	
	class ILTYPE_BO_R64 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			peeked.VAL.r64 = peeked.VAL.bo ? 1 : 0;
		}
	}
	
	class ILTYPE_U8_R64 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			peeked.VAL.r64 = peeked.VAL.u8;
		}
	}
	
	class ILTYPE_U16_R64 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			peeked.VAL.r64 = peeked.VAL.u16;
		}
	}
	
	class ILTYPE_U32_R64 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			peeked.VAL.r64 = peeked.VAL.u32;
		}
	}
	
	class ILTYPE_U64_R64 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			// A double holds 53 significand bits, so 9007199254740993 becomes 9007199254740992.
			peeked.VAL.r64 = peeked.VAL.u64;
		}
	}
	
	class ILTYPE_S8_R64 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			peeked.VAL.r64 = peeked.VAL.s8;
		}
	}
	
	class ILTYPE_S16_R64 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			peeked.VAL.r64 = peeked.VAL.s16;
		}
	}
	
	class ILTYPE_S32_R64 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			peeked.VAL.r64 = peeked.VAL.s32;
		}
	}
	
	class ILTYPE_S64_R64 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			peeked.VAL.r64 = peeked.VAL.s64;
		}
	}
	
	class ILTYPE_R32_R64 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var peeked = stack.Peek();
			// Every float value is exactly representable as a double, so this widening loses
			// nothing.
			peeked.VAL.r64 = peeked.VAL.r32;
		}
	}
}
