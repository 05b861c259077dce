/*
 * Implements the double-precision math opcodes, calling Math directly on the r64 field of the top
 * Variant with no narrowing step. Unary ops overwrite the entry returned by Peek and keep the
 * stack depth; POW, ROUND2, MAX and MIN Pop their right operand first and leave the result in the
 * left operand, one entry lower. A stack too short for the Peek or Pop throws
 * InvalidOperationException, while out-of-domain inputs to the trigonometric, log, sqrt and pow
 * functions give NaN or infinities rather than exceptions.
 */
namespace Zalrator.ExtendedCSharpItems.Expression {
	using System.Collections.Generic;

	using System;

	internal class ILACOS_R64 : IL{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant v1 = stack.Peek();
			v1.VAL.r64 = Math.Acos(v1.VAL.r64);
		}
	}


	internal class ILASIN_R64 : IL{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant v1 = stack.Peek();
			v1.VAL.r64 = Math.Asin(v1.VAL.r64);
		}
	}


	internal class ILATAN_R64 : IL{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant v1 = stack.Peek();
			v1.VAL.r64 = Math.Atan(v1.VAL.r64);
		}
	}


	internal class ILCEIL_R64 : IL{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant v1 = stack.Peek();
			v1.VAL.r64 = Math.Ceiling(v1.VAL.r64);
		}
	}

	internal class ILCOS_R64 : IL{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant v1 = stack.Peek();
			v1.VAL.r64 = Math.Cos(v1.VAL.r64);
		}
	}


	internal class ILCOSH_R64 : IL{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant v1 = stack.Peek();
			v1.VAL.r64 = Math.Cosh(v1.VAL.r64);
		}
	}


	internal class ILEXP_R64 : IL{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant v1 = stack.Peek();
			v1.VAL.r64 = Math.Exp(v1.VAL.r64);
		}
	}


	internal class ILFLOOR_R64 : IL{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant v1 = stack.Peek();
			v1.VAL.r64 = Math.Floor(v1.VAL.r64);
		}
	}

	internal class ILFRAC_R64 : IL{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant v1 = stack.Peek();
			// -3.5 gives -3.5 - (-3) = -0.5; an infinite input gives NaN, because infinity minus
			// infinity is NaN.
			v1.VAL.r64 = v1.VAL.r64 - Math.Truncate(v1.VAL.r64);
		}
	}

	internal class ILLOG_R64 : IL{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant v1 = stack.Peek();
			v1.VAL.r64 = Math.Log(v1.VAL.r64);
		}
	}


	internal class ILLOG10_R64 : IL{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant v1 = stack.Peek();
			v1.VAL.r64 = Math.Log10(v1.VAL.r64);
		}
	}


	internal class ILSIN_R64 : IL{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant v1 = stack.Peek();
			v1.VAL.r64 = Math.Sin(v1.VAL.r64);
		}
	}

	internal class ILSINH_R64 : IL{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant v1 = stack.Peek();
			v1.VAL.r64 =  Math.Sinh(v1.VAL.r64);
		}
	}

	internal class ILSQRT_R64 : IL{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant v1 = stack.Peek();
			v1.VAL.r64 = Math.Sqrt(v1.VAL.r64);
		}
	}


	internal class ILTAN_R64 : IL{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant v1 = stack.Peek();
			v1.VAL.r64 = Math.Tan(v1.VAL.r64);
		}
	}


	internal class ILTANH_R64 : IL{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant v1 = stack.Peek();
			v1.VAL.r64 =  Math.Tanh(v1.VAL.r64);
		}
	}


	internal class ILTRUNC_R64 : IL{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant v1 = stack.Peek();
			v1.VAL.r64 = Math.Truncate(v1.VAL.r64);
		}
	}

	internal class ILPOW_R64 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			Variant v2 = stack.Pop();
			Variant v1 = stack.Peek();
			// The lower entry is the base and the popped one the exponent: 2 then 10 on the stack
			// gives 1024.
			v1.VAL.r64 = Math.Pow(v1.VAL.r64, v2.VAL.r64);
		}
	}

	internal class ILROUND_R64 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			Variant v1 = stack.Peek();

			// Ties round away from zero: 0.5 gives 1 and -1.5 gives -2.
			v1.VAL.r64 = Math.Round(v1.VAL.r64, 0,MidpointRounding.AwayFromZero);

		}
	}

	internal class ILROUND2_R64 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			Variant v2 = stack.Pop();
			Variant v1 = stack.Peek();
			// Math.Round accepts only 0..15 fractional digits and throws otherwise, so a requested
			// 99 is clamped to 15 and a negative count to 0.
			if(v2.VAL.s32 < 0)
				v2.VAL.s32 = 0;

			if(v2.VAL.s32 > 15)
				v2.VAL.s32 = 15;

			// 3.14159 with a digit count of 2 gives 3.14.
			v1.VAL.r64 = Math.Round(v1.VAL.r64, v2.VAL.s32, MidpointRounding.AwayFromZero);

		}
	}

	internal class ILMAX_R64 : IL{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			Variant v2 = stack.Pop();
			Variant v1 = stack.Peek();

			// NaN fails every comparison, so a NaN in v2 never replaces v1, and a NaN in v1 is
			// kept.
			if(v1.VAL.r64 < v2.VAL.r64)
				v1.VAL.r64 = v2.VAL.r64;

		}
	}
	internal class ILMIN_R64 : IL{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			Variant v2 = stack.Pop();
			Variant v1 = stack.Peek();

			if(v1.VAL.r64 > v2.VAL.r64)
				v1.VAL.r64 = v2.VAL.r64;

		}
	}
	internal class ILABS_R64 : IL{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			Variant v = stack.Peek();

			v.VAL.r64 = Math.Abs(v.VAL.r64);

		}
	}

	internal class ILSIGN_R64 : IL{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			Variant v = stack.Peek();

			// Math.Sign returns an int of -1, 0 or 1, converted to double, and throws
			// ArithmeticException for NaN.
			v.VAL.r64 = Math.Sign(v.VAL.r64);

		}
	}

	internal class ILSQR_R64 : IL{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			Variant v = stack.Peek();

			// 1e200 squared exceeds double's range and becomes positive infinity.
			v.VAL.r64 = v.VAL.r64 * v.VAL.r64;

		}
	}




}
