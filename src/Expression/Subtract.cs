/*
 * Implements subtraction for each stack value type. Each Eval pops the subtrahend, peeks at the
 * minuend beneath it, and overwrites that entry's field with the minuend minus the subtrahend.
 * Operands must therefore be pushed left first: pushing 10 and then 3 leaves 7. Two entries are
 * required, or Stack<T> throws InvalidOperationException.
 */
using System.Collections.Generic;

namespace Zalrator.ExtendedCSharpItems.Expression {
	class ILSUB_BO : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var popped = stack.Pop();
			var peeked = stack.Peek();
			// Boolean subtraction is the same exclusive or as boolean addition, so true minus true
			// gives false.
			peeked.VAL.bo ^= popped.VAL.bo;
		}
	}
	
	class ILSUB_U8 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var popped = stack.Pop();
			var peeked = stack.Peek();
			// The int difference is cut to 8 bits, so a negative result wraps: 3 minus 5 is -2,
			// stored as 254.
			peeked.VAL.u8 = (byte) (peeked.VAL.u8 - popped.VAL.u8);
		}
	}
	
	class ILSUB_U16 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var popped = stack.Pop();
			var peeked = stack.Peek();
			peeked.VAL.u16 = (ushort) (peeked.VAL.u16 - popped.VAL.u16);
		}
	}
	
	class ILSUB_U32 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var popped = stack.Pop();
			var peeked = stack.Peek();
			// The 32-bit difference needs no cast and wraps in an unchecked context: 0 minus 1
			// gives 4294967295.
			peeked.VAL.u32 = peeked.VAL.u32 - popped.VAL.u32;
		}
	}
	
	class ILSUB_U64 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var popped = stack.Pop();
			var peeked = stack.Peek();
			peeked.VAL.u64 = peeked.VAL.u64 - popped.VAL.u64;
		}
	}
	
	class ILSUB_S8 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var popped = stack.Pop();
			var peeked = stack.Peek();
			// -100 minus 50 is -150 as an int, which becomes 106 after the cast.
			peeked.VAL.s8 = (sbyte) (peeked.VAL.s8 - popped.VAL.s8);
		}
	}
	
	class ILSUB_S16 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var popped = stack.Pop();
			var peeked = stack.Peek();
			peeked.VAL.s16 = (short) (peeked.VAL.s16 - popped.VAL.s16);
		}
	}
	
	class ILSUB_S32 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var popped = stack.Pop();
			var peeked = stack.Peek();
			peeked.VAL.s32 = peeked.VAL.s32 - popped.VAL.s32;
		}
	}
	
	class ILSUB_S64 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var popped = stack.Pop();
			var peeked = stack.Peek();
			peeked.VAL.s64 = peeked.VAL.s64 - popped.VAL.s64;
		}
	}
	
	class ILSUB_R32 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var popped = stack.Pop();
			var peeked = stack.Peek();
			// A float difference does not throw on overflow; a result past float's range becomes
			// infinity.
			peeked.VAL.r32 = peeked.VAL.r32 - popped.VAL.r32;
		}
	}
	
	class ILSUB_R64 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			var popped = stack.Pop();
			var peeked = stack.Peek();
			peeked.VAL.r64 = peeked.VAL.r64 - popped.VAL.r64;
		}
	}
}
