/*
 * Pops the right operand, peeks the left, and sets its bo to whether left s16 >= right s16.
 */
using System.Collections.Generic;

namespace Zalrator.ExtendedCSharpItems.Expression
{
	class ILGE_S16 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			var op2 = stack.Pop();
			var op1 = stack.Peek();
			op1.VAL.bo = op1.VAL.s16 >= op2.VAL.s16;
		}
	}
}
