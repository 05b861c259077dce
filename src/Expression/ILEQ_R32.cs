/*
 * Pops the right operand, peeks the left, and sets its bo to whether the r32 values are equal.
 */
using System.Collections.Generic;

namespace Zalrator.ExtendedCSharpItems.Expression
{
	class ILEQ_R32 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			var op2 = stack.Pop();
			var op1 = stack.Peek();
			op1.VAL.bo = (op1.VAL.r32 == op2.VAL.r32);
		}
	}
}
