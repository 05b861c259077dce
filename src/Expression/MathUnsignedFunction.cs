/*
 * Implements MAX, MIN, ABS, SIGN and SQR for the unsigned fields u8, u16, u32 and u64 of the top
 * Variant. MAX and MIN Pop the right operand and write it into the left one when it is larger or
 * smaller. SIGN and SQR rewrite the top entry via Peek. ABS does nothing, since an unsigned value
 * is already its own absolute value.
 */
namespace Zalrator.ExtendedCSharpItems.Expression {
	using System.Collections.Generic;


	internal class ILMAX_U8 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			Variant v2 = stack.Pop();
			Variant v1 = stack.Peek();

			// With 7 then 200 on the stack, 200 ends up on top and the popped entry is dropped
			// either way.
			if(v1.VAL.u8 < v2.VAL.u8)
				v1.VAL.u8 = v2.VAL.u8;

		}
	}
	internal class ILMIN_U8 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			Variant v2 = stack.Pop();
			Variant v1 = stack.Peek();

			if(v1.VAL.u8 > v2.VAL.u8)
				v1.VAL.u8 = v2.VAL.u8;

		}
	}
	internal class ILABS_U8 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			// nothing to do :)
		}
	}
	internal class ILSIGN_U8 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			Variant v = stack.Peek();

			// With no negative values, any nonzero input maps to 1 and zero stays 0: 200 gives 1.
			v.VAL.u8 = (byte)((v.VAL.u8 != 0) ? 1 : 0);

		}
	}
	internal class ILSQR_U8 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			Variant v = stack.Peek();
			// The product is computed in int and the cast keeps the low 8 bits: 16 * 16 = 256
			// becomes 0 and 20 * 20 = 400 becomes 144; only 0..15 square exactly.
			v.VAL.u8 = (byte)(v.VAL.u8 * v.VAL.u8);
		}
	}

	internal class ILMAX_U16 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			Variant v2 = stack.Pop();
			Variant v1 = stack.Peek();

			if(v1.VAL.u16 < v2.VAL.u16)
				v1.VAL.u16 = v2.VAL.u16;

		}
	}
	internal class ILMIN_U16 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			Variant v2 = stack.Pop();
			Variant v1 = stack.Peek();

			if(v1.VAL.u16 > v2.VAL.u16)
				v1.VAL.u16 = v2.VAL.u16;

		}
	}
	internal class ILABS_U16 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			// nothing to do :)
		}
	}
	internal class ILSIGN_U16 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			Variant v = stack.Peek();

			v.VAL.u16 = (ushort)((v.VAL.u16 != 0) ? 1 : 0);

		}
	}
	internal class ILSQR_U16 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			Variant v = stack.Peek();
			// ushort also promotes to int; 256 * 256 = 65536 keeps its low 16 bits and becomes 0,
			// so only values up to 255 are exact.
			v.VAL.u16 = (ushort)(v.VAL.u16 * v.VAL.u16);
		}
	}

	internal class ILMAX_U32 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			Variant v2 = stack.Pop();
			Variant v1 = stack.Peek();

			if(v1.VAL.u32 < v2.VAL.u32)
				v1.VAL.u32 = v2.VAL.u32;

		}
	}
	internal class ILMIN_U32 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			Variant v2 = stack.Pop();
			Variant v1 = stack.Peek();

			if(v1.VAL.u32 > v2.VAL.u32)
				v1.VAL.u32 = v2.VAL.u32;

		}
	}
	internal class ILABS_U32 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			// nothing to do :)
		}
	}
	internal class ILSIGN_U32 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			Variant v = stack.Peek();

			v.VAL.u32 = (uint)((v.VAL.u32 != 0) ? 1 : 0);

		}
	}
	internal class ILSQR_U32 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			Variant v = stack.Peek();
			// In an unchecked context uint arithmetic wraps modulo 2^32: 65536 squared gives 0,
			// while 65535 squared still fits.
			v.VAL.u32 = v.VAL.u32 * v.VAL.u32;
		}
	}

	internal class ILMAX_U64 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			Variant v2 = stack.Pop();
			Variant v1 = stack.Peek();

			if(v1.VAL.u64 < v2.VAL.u64)
				v1.VAL.u64 = v2.VAL.u64;

		}
	}
	internal class ILMIN_U64 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			Variant v2 = stack.Pop();
			Variant v1 = stack.Peek();

			if(v1.VAL.u64 > v2.VAL.u64)
				v1.VAL.u64 = v2.VAL.u64;

		}
	}
	internal class ILABS_U64 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			// nothing to do :)
		}
	}
	internal class ILSIGN_U64 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			Variant v = stack.Peek();

			v.VAL.u64 = (ulong)((v.VAL.u64 != 0) ? 1 : 0);

		}
	}
	internal class ILSQR_U64 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			Variant v = stack.Peek();
			// In an unchecked context ulong arithmetic wraps modulo 2^64 once the input exceeds
			// 4294967295.
			v.VAL.u64 = v.VAL.u64 * v.VAL.u64;
		}
	}



}
