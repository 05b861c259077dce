/*
 * Pops the right operand, peeks the left, and sets its bo to whether both bo values match.
 */
using System.Collections.Generic;

namespace Zalrator.ExtendedCSharpItems.Expression
{
	class ILEQ_BO : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			var op2 = stack.Pop();
			var op1 = stack.Peek();
			op1.VAL.bo = (op1.VAL.bo == op2.VAL.bo);
		}
	}
}
