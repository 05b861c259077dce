/*
 * Implements multiplication for the boolean and integer stack value types. Each Eval pops the
 * right factor, peeks at the left factor and writes the product into that entry's field of the
 * same type. That leaves one result on the stack. Two entries are required, or Stack<T> throws
 * InvalidOperationException.
 */
using System.Collections.Generic;

namespace Zalrator.ExtendedCSharpItems.Expression {
	class ILMUL_BO : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var popped = stack.Pop();
			var peeked = stack.Peek();
			// Boolean multiplication is logical and: the result is true only when both operands
			// are true.
			peeked.VAL.bo &= popped.VAL.bo;
		}
	}
	
	class ILMUL_U8 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var popped = stack.Pop();
			var peeked = stack.Peek();
			// The product is computed as an int and cut to 8 bits: 16 times 16 is 256, stored as
			// 0.
			peeked.VAL.u8 = (byte) (peeked.VAL.u8 * popped.VAL.u8);
		}
	}
	
	class ILMUL_U16 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var popped = stack.Pop();
			var peeked = stack.Peek();
			peeked.VAL.u16 = (ushort) (peeked.VAL.u16 * popped.VAL.u16);
		}
	}
	
	class ILMUL_U32 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var popped = stack.Pop();
			var peeked = stack.Peek();
			peeked.VAL.u32 = peeked.VAL.u32 * popped.VAL.u32;
		}
	}
	
	class ILMUL_U64 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var popped = stack.Pop();
			var peeked = stack.Peek();
			peeked.VAL.u64 = peeked.VAL.u64 * popped.VAL.u64;
		}
	}
	
	class ILMUL_S8 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var popped = stack.Pop();
			var peeked = stack.Peek();
			// -128 times -1 is 128 as an int, which wraps back to -128 in 8 bits.
			peeked.VAL.s8 = (sbyte) (peeked.VAL.s8 * popped.VAL.s8);
		}
	}
	
	class ILMUL_S16 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var popped = stack.Pop();
			var peeked = stack.Peek();
			peeked.VAL.s16 = (short) (peeked.VAL.s16 * popped.VAL.s16);
		}
	}
	
	class ILMUL_S32 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var popped = stack.Pop();
			var peeked = stack.Peek();
			// 32- and 64-bit products need no cast and wrap in an unchecked context: 65536 times
			// 65536 as int gives 0.
			peeked.VAL.s32 = peeked.VAL.s32 * popped.VAL.s32;
		}
	}
	
	class ILMUL_S64 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var popped = stack.Pop();
			var peeked = stack.Peek();
			peeked.VAL.s64 = peeked.VAL.s64 * popped.VAL.s64;
		}
	}
}
