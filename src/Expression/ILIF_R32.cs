/*
 * Pops op3 and then op2, and peeks op1; op1's r32 becomes op2's r32 when op1's bo is true, and
 * op3's r32 otherwise.
 */
using System.Collections.Generic;

namespace Zalrator.ExtendedCSharpItems.Expression
{
	class ILIF_R32 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			var op3 = stack.Pop();
			var op2 = stack.Pop();
			var op1 = stack.Peek();
			op1.VAL.r32 = (op1.VAL.bo) ? op2.VAL.r32 : op3.VAL.r32;
		}
	}
}
