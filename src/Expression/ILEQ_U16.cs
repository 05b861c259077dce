/*
 * Pops the right operand, peeks the left, and sets its bo to whether the u16 values are equal.
 */
using System.Collections.Generic;

namespace Zalrator.ExtendedCSharpItems.Expression
{
	class ILEQ_U16 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			var op2 = stack.Pop();
			var op1 = stack.Peek();
			op1.VAL.bo = (op1.VAL.u16 == op2.VAL.u16);
		}
	}
}
