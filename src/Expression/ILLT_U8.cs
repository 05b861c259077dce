/*
 * Pops the right operand, peeks the left, and sets its bo to whether left u8 < right u8.
 */
using System.Collections.Generic;

namespace Zalrator.ExtendedCSharpItems.Expression
{
	class ILLT_U8 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			var op2 = stack.Pop();
			var op1 = stack.Peek();
			op1.VAL.bo = op1.VAL.u8 < op2.VAL.u8;
		}
	}
}
