/*
 * Pops op3 and then op2, and peeks op1; op1's u64 becomes op2's u64 when op1's bo is true, and
 * op3's u64 otherwise.
 */
using System.Collections.Generic;

namespace Zalrator.ExtendedCSharpItems.Expression
{
	class ILIF_U64 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			var op3 = stack.Pop();
			var op2 = stack.Pop();
			var op1 = stack.Peek();
			op1.VAL.u64 = (op1.VAL.bo) ? op2.VAL.u64 : op3.VAL.u64;
		}
	}
}
