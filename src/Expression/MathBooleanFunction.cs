/*
 * Gives the MAX, MIN, ABS, SIGN and SQR opcodes boolean meaning, ranking true above false. MAX and
 * MIN Pop the right operand and combine it into the bo field of the new top; ABS, SIGN and SQR
 * leave the stack untouched.
 */
namespace Zalrator.ExtendedCSharpItems.Expression {
	using System.Collections.Generic;


	internal class ILMAX_BO : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			Variant v2 = stack.Pop();
			Variant v1 = stack.Peek();

			// OR yields true if either side is true, which is the larger value.
			v1.VAL.bo = v1.VAL.bo || v2.VAL.bo;

		}
	}
	internal class ILMIN_BO : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			Variant v2 = stack.Pop();
			Variant v1 = stack.Peek();

			v1.VAL.bo = v1.VAL.bo && v2.VAL.bo;

		}
	}
	internal class ILABS_BO : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			// nothing to do :)
		}
	}
	internal class ILSIGN_BO : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			// nothing to do :)
		}
	}
	internal class ILSQR_BO : IL {
		public override void Eval(ref Variant[] vars, Stack<Variant> stack) {
			// nothing to do :)
		}
	}



}
