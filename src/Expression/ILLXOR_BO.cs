/*
 * Pops the right operand, peeks the left, and XORs the bo values, so the result is true when
 * exactly one is true.
 */
using System.Collections.Generic;

namespace Zalrator.ExtendedCSharpItems.Expression
{
	class ILLXOR_BO : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			var op2 = stack.Pop();
			var op1 = stack.Peek();
			op1.VAL.bo ^= op2.VAL.bo;
		}
	}
}
