/*
 * Pops the right operand, peeks the left, and sets its bo to whether left r64 <= right r64.
 */
using System.Collections.Generic;

namespace Zalrator.ExtendedCSharpItems.Expression
{
	class ILLE_R64 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			var op2 = stack.Pop();
			var op1 = stack.Peek();
			op1.VAL.bo = op1.VAL.r64 <= op2.VAL.r64;
		}
	}
}
