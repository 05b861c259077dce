/*
 * Pops the shift count, read as u8, and peeks the value; counts of 16 or more set s16 to 0, and
 * smaller counts shift it right and cast the result back to short.
 */
using System.Collections.Generic;

namespace Zalrator.ExtendedCSharpItems.Expression
{
	class ILRIGHT_S16 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			var op2 = stack.Pop();
			var op1 = stack.Peek();

			if (op2.VAL.u8 >= 16)
				op1.VAL.s16 = 0;
			else
				op1.VAL.s16 = (short)(op1.VAL.s16 >> op2.VAL.u8);
		}
	}
}
