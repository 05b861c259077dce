/*
 * Pops the right operand and peeks the left; bo is true only when the left bo is false and the
 * right bo is true.
 */
using System.Collections.Generic;

namespace Zalrator.ExtendedCSharpItems.Expression
{
	class ILLT_BO : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			var op2 = stack.Pop();
			var op1 = stack.Peek();
			op1.VAL.bo = !(op1.VAL.bo) && op2.VAL.bo;
		}
	}
}
