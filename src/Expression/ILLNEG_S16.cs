/*
 * Peeks the top operand without popping anything and sets its bo to whether its s16 equals zero.
 */
using System.Collections.Generic;

namespace Zalrator.ExtendedCSharpItems.Expression
{
	class ILLNEG_S16 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			var op1 = stack.Peek();
			op1.VAL.bo = (op1.VAL.s16 == 0);
		}
	}
}
