/*
 * Pops the shift count, read as u8, and peeks the value; counts of 32 or more set s32 to 0,
 * because C# otherwise masks an int shift count to five bits.
 */
using System.Collections.Generic;

namespace Zalrator.ExtendedCSharpItems.Expression
{
	class ILRIGHT_S32 : IL
	{
		public override void Eval(ref Variant[] vars, Stack<Variant> stack)
		{
			var op2 = stack.Pop();
			var op1 = stack.Peek();

			if (op2.VAL.u8 >= 32)
				op1.VAL.s32 = 0;
			else
				op1.VAL.s32 = op1.VAL.s32 >> op2.VAL.u8;
		}
	}
}
