/*
 * Implements the single-precision math opcodes of the expression evaluator as IL subclasses whose
 * Eval works on the shared evaluation stack. Unary ops take the top Variant with Peek and
 * overwrite its r32 field, with no Pop or Push, so the stack depth stays the same. POW, ROUND2,
 * MAX and MIN first Pop the right operand and then write the result into the left one beneath it,
 * so the stack shrinks by one. Most functions widen the float to double for the Math call and
 * narrow the result back with Convert.ToSingle; Peek or Pop on too short a stack throws
 * InvalidOperationException.
 */
namespace Zalrator.ExtendedCSharpItems.Expression {
	using System.Collections.Generic;

	using System;

	internal class ILACOS_R32 : IL{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			// Math.Acos gives NaN for inputs outside -1..1, and that NaN is stored without an
			// exception.
			Variant v1 = stack.Peek();
			v1.VAL.r32 = Convert.ToSingle(Math.Acos(v1.VAL.r32));
		}
	}


	internal class ILASIN_R32 : IL{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant v1 = stack.Peek();
			v1.VAL.r32 = Convert.ToSingle(Math.Asin(v1.VAL.r32));
		}
	}


	internal class ILATAN_R32 : IL{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant v1 = stack.Peek();
			v1.VAL.r32 = Convert.ToSingle(Math.Atan(v1.VAL.r32));
		}
	}


	internal class ILCEIL_R32 : IL{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant v1 = stack.Peek();
			v1.VAL.r32 = Convert.ToSingle(Math.Ceiling(v1.VAL.r32));
		}
	}

	internal class ILCOS_R32 : IL{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant v1 = stack.Peek();
			v1.VAL.r32 = Convert.ToSingle(Math.Cos(v1.VAL.r32));
		}
	}


	internal class ILCOSH_R32 : IL{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant v1 = stack.Peek();
			v1.VAL.r32 = Convert.ToSingle(Math.Cosh(v1.VAL.r32));
		}
	}


	internal class ILEXP_R32 : IL{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant v1 = stack.Peek();
			v1.VAL.r32 = Convert.ToSingle(Math.Exp(v1.VAL.r32));
		}
	}


	internal class ILFLOOR_R32 : IL{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant v1 = stack.Peek();
			v1.VAL.r32 = Convert.ToSingle(Math.Floor(v1.VAL.r32));
		}
	}

	internal class ILFRAC_R32 : IL{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant v1 = stack.Peek();
			// Subtracting the truncated part keeps the input's sign: -2.75 gives -2.75 - (-2) =
			// -0.75 and 2.75 gives 0.75.
			v1.VAL.r32 = v1.VAL.r32 - Convert.ToSingle(Math.Truncate(v1.VAL.r32));
		}
	}

	internal class ILLOG_R32 : IL{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant v1 = stack.Peek();
			// Zero gives negative infinity and negative inputs give NaN; neither throws.
			v1.VAL.r32 = Convert.ToSingle(Math.Log(v1.VAL.r32));
		}
	}


	internal class ILLOG10_R32 : IL{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant v1 = stack.Peek();
			v1.VAL.r32 = Convert.ToSingle(Math.Log10(v1.VAL.r32));
		}
	}


	internal class ILSIN_R32 : IL{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant v1 = stack.Peek();
			v1.VAL.r32 = Convert.ToSingle(Math.Sin(v1.VAL.r32));
		}
	}

	internal class ILSINH_R32 : IL{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant v1 = stack.Peek();
			v1.VAL.r32 = Convert.ToSingle(Math.Sinh(v1.VAL.r32));
		}
	}

	internal class ILSQRT_R32 : IL{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant v1 = stack.Peek();
			v1.VAL.r32 = Convert.ToSingle(Math.Sqrt(v1.VAL.r32));
		}
	}


	internal class ILTAN_R32 : IL{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant v1 = stack.Peek();
			v1.VAL.r32 = Convert.ToSingle(Math.Tan(v1.VAL.r32));
		}
	}


	internal class ILTANH_R32 : IL{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant v1 = stack.Peek();
			v1.VAL.r32 =  Convert.ToSingle(Math.Tanh(v1.VAL.r32));
		}
	}


	internal class ILTRUNC_R32 : IL{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant v1 = stack.Peek();
			v1.VAL.r32 = Convert.ToSingle(Math.Truncate(v1.VAL.r32));
		}
	}

	internal class ILPOW_R32 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			// The right operand is on top because it was pushed last: with 2 then 3 on the stack,
			// v2 is 3, v1 is 2 and the top becomes 8.
			Variant v2 = stack.Pop();
			Variant v1 = stack.Peek();
			v1.VAL.r32 = Convert.ToSingle(Math.Pow(v1.VAL.r32, v2.VAL.r32));
		}
	}

	internal class ILROUND_R32 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			Variant v1 = stack.Peek();

			// Ties go away from zero: 2.5 becomes 3 and -2.5 becomes -3, where the default to-even
			// rule would give 2 and -2.
			v1.VAL.r32 = Convert.ToSingle(Math.Round(v1.VAL.r32, 0,MidpointRounding.AwayFromZero));

		}
	}

	internal class ILROUND2_R32 : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			// The digit count is read from the popped entry's s32 field, not from r32.
			Variant v2 = stack.Pop();
			Variant v1 = stack.Peek();
			// Math.Round throws ArgumentOutOfRangeException for a digit count outside 0..15, so
			// the count is clamped first: 20 becomes 15 and -1 becomes 0.
			if(v2.VAL.s32 < 0)
				v2.VAL.s32 = 0;

			if(v2.VAL.s32 > 15)
				v2.VAL.s32 = 15;

			// Rounding runs on the widened double, so 1.25 with one digit gives 1.3.
			v1.VAL.r32 = Convert.ToSingle(Math.Round(v1.VAL.r32, v2.VAL.s32, MidpointRounding.AwayFromZero));

		}
	}

	internal class ILMAX_R32 : IL{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			Variant v2 = stack.Pop();
			Variant v1 = stack.Peek();

			// Any comparison with NaN is false, so max(NaN, 1) stays NaN while max(1, NaN) gives
			// 1.
			if(v1.VAL.r32 < v2.VAL.r32)
				v1.VAL.r32 = v2.VAL.r32;

		}
	}
	internal class ILMIN_R32 : IL{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			Variant v2 = stack.Pop();
			Variant v1 = stack.Peek();

			if(v1.VAL.r32 > v2.VAL.r32)
				v1.VAL.r32 = v2.VAL.r32;

		}
	}
	internal class ILABS_R32 : IL{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			Variant v = stack.Peek();

			v.VAL.r32 = Math.Abs(v.VAL.r32);

		}
	}

	internal class ILSIGN_R32 : IL{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			Variant v = stack.Peek();

			// Math.Sign yields -1, 0 or 1 as an int, stored as a float, and throws
			// ArithmeticException for NaN.
			v.VAL.r32 = Math.Sign(v.VAL.r32);

		}
	}

	internal class ILSQR_R32 : IL{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			Variant v = stack.Peek();

			// Squares in float directly; magnitudes above about 1.8e19 overflow to infinity.
			v.VAL.r32 = v.VAL.r32 * v.VAL.r32;

		}
	}




}
