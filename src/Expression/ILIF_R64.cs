/*
 * Pops op3 and then op2, and peeks op1; op1's r64 becomes op2's r64 when op1's bo is true, and
 * op3's r64 otherwise.
 */
using System.Collections.Generic;

namespace Zalrator.ExtendedCSharpItems.Expression
{
	class ILIF_R64 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			var op3 = stack.Pop();
			var op2 = stack.Pop();
			var op1 = stack.Peek();
			op1.VAL.r64 = (op1.VAL.bo) ? op2.VAL.r64 : op3.VAL.r64;
		}
	}
}
