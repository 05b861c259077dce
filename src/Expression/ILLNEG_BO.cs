/*
 * Peeks the top operand without popping anything and inverts its bo value.
 */
using System.Collections.Generic;

namespace Zalrator.ExtendedCSharpItems.Expression
{
	class ILLNEG_BO : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			var op1 = stack.Peek();
			op1.VAL.bo = !op1.VAL.bo;
		}
	}
}
