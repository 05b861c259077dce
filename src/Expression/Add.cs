/*
 * Implements addition for each value type of the expression evaluator's stack machine. Every Eval
 * takes the right operand off the top of the stack with Pop, then reads the left operand with Peek
 * and stores the sum in the matching VAL field of that entry, so two entries become one result
 * entry. The stack must hold at least two entries, or Stack<T> throws InvalidOperationException.
 */
using System.Collections.Generic;

namespace Zalrator.ExtendedCSharpItems.Expression {
	class ILADD_BO : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var popped = stack.Pop();
			var peeked = stack.Peek();
			// Boolean addition is exclusive or: true plus true gives false, and true plus false
			// gives true.
			peeked.VAL.bo ^= popped.VAL.bo;
		}
	}
	
	class ILADD_U8 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var popped = stack.Pop();
			var peeked = stack.Peek();
			// Byte operands are promoted to int, so the cast keeps only the low 8 bits: 200 plus
			// 100 is 300, stored as 44.
			peeked.VAL.u8 = (byte) (peeked.VAL.u8 + popped.VAL.u8);
		}
	}
	
	class ILADD_U16 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var popped = stack.Pop();
			var peeked = stack.Peek();
			peeked.VAL.u16 = (ushort) (peeked.VAL.u16 + popped.VAL.u16);
		}
	}
	
	class ILADD_U32 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var popped = stack.Pop();
			var peeked = stack.Peek();
			// At 32 and 64 bits no cast is needed, and in an unchecked context the sum wraps, so
			// 4294967295 plus 1 gives 0.
			peeked.VAL.u32 = peeked.VAL.u32 + popped.VAL.u32;
		}
	}
	
	class ILADD_U64 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var popped = stack.Pop();
			var peeked = stack.Peek();
			peeked.VAL.u64 = peeked.VAL.u64 + popped.VAL.u64;
		}
	}
	
	class ILADD_S8 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var popped = stack.Pop();
			var peeked = stack.Peek();
			// Signed results wrap the same way: 100 plus 50 is 150 as an int, stored as -106.
			peeked.VAL.s8 = (sbyte) (peeked.VAL.s8 + popped.VAL.s8);
		}
	}
	
	class ILADD_S16 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var popped = stack.Pop();
			var peeked = stack.Peek();
			peeked.VAL.s16 = (short) (peeked.VAL.s16 + popped.VAL.s16);
		}
	}
	
	class ILADD_S32 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var popped = stack.Pop();
			var peeked = stack.Peek();
			peeked.VAL.s32 = peeked.VAL.s32 + popped.VAL.s32;
		}
	}
	
	class ILADD_S64 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var popped = stack.Pop();
			var peeked = stack.Peek();
			peeked.VAL.s64 = peeked.VAL.s64 + popped.VAL.s64;
		}
	}
	
	class ILADD_R32 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var popped = stack.Pop();
			var peeked = stack.Peek();
			// A float sum does not throw on overflow; a sum past float's range becomes infinity.
			peeked.VAL.r32 = peeked.VAL.r32 + popped.VAL.r32;
		}
	}
	
	class ILADD_R64 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var popped = stack.Pop();
			var peeked = stack.Peek();
			peeked.VAL.r64 = peeked.VAL.r64 + popped.VAL.r64;
		}
	}
}
