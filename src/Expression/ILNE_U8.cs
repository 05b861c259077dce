/*
 * Pops the right operand, peeks the left, and sets its bo to whether the u8 values differ.
 */
using System.Collections.Generic;

namespace Zalrator.ExtendedCSharpItems.Expression
{
	class ILNE_U8 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			var op2 = stack.Pop();
			var op1 = stack.Peek();
			op1.VAL.bo = !(op1.VAL.u8 == op2.VAL.u8);
		}
	}
}
