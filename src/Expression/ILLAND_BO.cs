/*
 * Pops the right operand, peeks the left, and ANDs the right bo into the left bo without
 * short-circuiting.
 */
using System.Collections.Generic;

namespace Zalrator.ExtendedCSharpItems.Expression
{
	class ILLAND_BO : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			var op2 = stack.Pop();
			var op1 = stack.Peek();
			op1.VAL.bo &= op2.VAL.bo;
		}
	}
}
