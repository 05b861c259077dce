/*
 * Pops op3 and then op2, and peeks op1; op1's bo becomes op2's bo when op1's bo is true, and op3's
 * bo otherwise.
 */
using System.Collections.Generic;

namespace Zalrator.ExtendedCSharpItems.Expression
{
	class ILIF_BO : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			var op3 = stack.Pop();
			var op2 = stack.Pop();
			var op1 = stack.Peek();
			op1.VAL.bo = (op1.VAL.bo) ? op2.VAL.bo : op3.VAL.bo;
		}
	}
}
