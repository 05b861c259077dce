/*
 * Pops the right operand, peeks the left, and sets its bo to whether left u64 < right u64.
 */
using System.Collections.Generic;

namespace Zalrator.ExtendedCSharpItems.Expression
{
	class ILLT_U64 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			var op2 = stack.Pop();
			var op1 = stack.Peek();
			op1.VAL.bo = op1.VAL.u64 < op2.VAL.u64;
		}
	}
}
