/*
 * Implements MAX, MIN, ABS, SIGN and SQR for the signed integer fields s8, s16, s32 and s64 of the
 * top Variant. MAX and MIN Pop the right operand and overwrite the left one only when the right
 * one is larger or smaller. ABS, SIGN and SQR rewrite the top entry via Peek without changing the
 * stack depth. Each width repeats the same pattern on its own field.
 */
namespace Zalrator.ExtendedCSharpItems.Expression {
	using System.Collections.Generic;

	using System;

	internal class ILMAX_S8 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			Variant v2 = stack.Pop();
			Variant v1 = stack.Peek();

			// Equal values leave v1 as is; with -3 then 5 on the stack, 5 ends up on top.
			if(v1.VAL.s8 < v2.VAL.s8)
				v1.VAL.s8 = v2.VAL.s8;

		}
	}
	internal class ILMIN_S8 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			Variant v2 = stack.Pop();
			Variant v1 = stack.Peek();

			if(v1.VAL.s8 > v2.VAL.s8)
				v1.VAL.s8 = v2.VAL.s8;

		}
	}
	internal class ILABS_S8 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			Variant v = stack.Peek();
			// Math.Abs throws OverflowException for sbyte.MinValue because +128 does not fit, and
			// the same holds for the MinValue of each wider type below.
			v.VAL.s8 = Math.Abs(v.VAL.s8);
		}
	}
	internal class ILSIGN_S8 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			Variant v = stack.Peek();
			// Math.Sign returns an int of -1, 0 or 1, so the narrowing cast cannot lose data.
			v.VAL.s8 = (sbyte)Math.Sign(v.VAL.s8);
		}
	}
	internal class ILSQR_S8 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			Variant v = stack.Peek();
			// The product is computed in int and, in an unchecked context, the cast keeps its low
			// 8 bits: 12 * 12 = 144 becomes -112; only -11..11 square exactly.
			v.VAL.s8 = (sbyte)(v.VAL.s8 * v.VAL.s8);
		}
	}

	internal class ILMAX_S16 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			Variant v2 = stack.Pop();
			Variant v1 = stack.Peek();

			if(v1.VAL.s16 < v2.VAL.s16)
				v1.VAL.s16 = v2.VAL.s16;

		}
	}
	internal class ILMIN_S16 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			Variant v2 = stack.Pop();
			Variant v1 = stack.Peek();

			if(v1.VAL.s16 > v2.VAL.s16)
				v1.VAL.s16 = v2.VAL.s16;

		}
	}
	internal class ILABS_S16 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			Variant v = stack.Peek();
			v.VAL.s16 = Math.Abs(v.VAL.s16);
		}
	}
	internal class ILSIGN_S16 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			Variant v = stack.Peek();
			v.VAL.s16 = (short)Math.Sign(v.VAL.s16);
		}
	}
	internal class ILSQR_S16 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			Variant v = stack.Peek();
			// Same wrap at 16 bits: 182 * 182 = 33124 becomes -32412, while magnitudes up to 181
			// are exact.
			v.VAL.s16 = (short)(v.VAL.s16 * v.VAL.s16);
		}
	}

	internal class ILMAX_S32 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			Variant v2 = stack.Pop();
			Variant v1 = stack.Peek();

			if(v1.VAL.s32 < v2.VAL.s32)
				v1.VAL.s32 = v2.VAL.s32;

		}
	}
	internal class ILMIN_S32 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			Variant v2 = stack.Pop();
			Variant v1 = stack.Peek();

			if(v1.VAL.s32 > v2.VAL.s32)
				v1.VAL.s32 = v2.VAL.s32;

		}
	}
	internal class ILABS_S32 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			Variant v = stack.Peek();
			v.VAL.s32 = Math.Abs(v.VAL.s32);
		}
	}
	internal class ILSIGN_S32 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			Variant v = stack.Peek();
			v.VAL.s32 = Math.Sign(v.VAL.s32);
		}
	}
	internal class ILSQR_S32 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			Variant v = stack.Peek();
			// In an unchecked context int multiplication wraps: 46340 squared fits, 46341 squared
			// exceeds int.MaxValue.
			v.VAL.s32 = v.VAL.s32 * v.VAL.s32;
		}
	}

	internal class ILMAX_S64 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			Variant v2 = stack.Pop();
			Variant v1 = stack.Peek();

			if(v1.VAL.s64 < v2.VAL.s64)
				v1.VAL.s64 = v2.VAL.s64;

		}
	}
	internal class ILMIN_S64 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			Variant v2 = stack.Pop();
			Variant v1 = stack.Peek();

			if(v1.VAL.s64 > v2.VAL.s64)
				v1.VAL.s64 = v2.VAL.s64;

		}
	}
	internal class ILABS_S64 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			Variant v = stack.Peek();
			v.VAL.s64 = Math.Abs(v.VAL.s64);
		}
	}
	internal class ILSIGN_S64 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			Variant v = stack.Peek();
			v.VAL.s64 = Math.Sign(v.VAL.s64);
		}
	}
	internal class ILSQR_S64 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			Variant v = stack.Peek();
			// In an unchecked context long multiplication wraps once the magnitude passes
			// 3037000499.
			v.VAL.s64 = v.VAL.s64 * v.VAL.s64;
		}
	}



}
