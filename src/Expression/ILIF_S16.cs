/*
 * Pops op3 and then op2, and peeks op1; op1's s16 becomes op2's s16 when op1's bo is true, and
 * op3's s16 otherwise.
 */
using System.Collections.Generic;

namespace Zalrator.ExtendedCSharpItems.Expression
{
	class ILIF_S16 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			var op3 = stack.Pop();
			var op2 = stack.Pop();
			var op1 = stack.Peek();
			op1.VAL.s16 = (op1.VAL.bo) ? op2.VAL.s16 : op3.VAL.s16;
		}
	}
}
