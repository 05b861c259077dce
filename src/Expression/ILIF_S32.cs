/*
 * Pops op3 and then op2, and peeks op1; op1's s32 becomes op2's s32 when op1's bo is true, and
 * op3's s32 otherwise.
 */
using System.Collections.Generic;

namespace Zalrator.ExtendedCSharpItems.Expression
{
	class ILIF_S32 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			var op3 = stack.Pop();
			var op2 = stack.Pop();
			var op1 = stack.Peek();
			op1.VAL.s32 = (op1.VAL.bo) ? op2.VAL.s32 : op3.VAL.s32;
		}
	}
}
