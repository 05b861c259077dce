/*
 * Pops the shift count, read as u8, and peeks the value; counts of 64 or more set s64 to 0,
 * because C# otherwise masks a long shift count to six bits.
 */
using System.Collections.Generic;

namespace Zalrator.ExtendedCSharpItems.Expression
{
	class ILRIGHT_S64 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			Variant op2 = stack.Pop();
			Variant op1 = stack.Peek();


			if (op2.VAL.u8 >= 64)
				op1.VAL.s64 = 0L;
			else
				op1.VAL.s64 = op1.VAL.s64 >> op2.VAL.u8;
		}
	}
}
