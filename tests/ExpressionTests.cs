/*
 * Checks the expression steps one at a time: each step reads its operands from a shared stack of
 * Variant values, or from the two variable slots, and leaves its result on top. The tests trace
 * wrapping, division by zero, shifts, conditionals, comparisons, conversions and rounding with
 * small values.
 */
using System.Collections.Generic;
using Xunit;
using Zalrator.ExtendedCSharpItems.Expression;

namespace Zalrator.ExtendedCSharpItems.Tests
{
    public class ExpressionTests
    {
        /// <summary>
        /// The two slots hold 7 and 5; xUnit makes a new instance for each test, so every test
        /// starts with these values and an empty stack.
        /// </summary>
        Variant[] vars = { new Variant(7), new Variant(5) };
        Stack<Variant> stack = new Stack<Variant>();

        /// <summary>Evaluates the steps in order and gives the value left on top.</summary>
        VariantBase Run(params IL[] steps)
        {
            foreach (IL step in steps)
                step.Eval(ref vars, stack);
            // Results pile up on the same stack, so a later Run in the same test can use an
            // earlier result as its left operand.
            return stack.Peek().VAL;
        }

        static ILCONST C(Variant v)
        {
            return new ILCONST(v);
        }

        [Fact]
        public void StepsOverTheTwoSlotsLeaveTheResultOnTop()
        {
            // (VAR - VAL) * 3
            Assert.Equal(6, Run(new ILVAR(), new ILVAL(), new ILSUB_S32(), C(new Variant(3)), new ILMUL_S32()).s32);
            // With slots 7 and 5 the result is (7 - 5) * 3 = 6; just one entry is left, and the
            // variable is read without being changed.
            Assert.Single(stack);
            Assert.Equal(7, vars[0].VAL.s32);
        }

        [Fact]
        public void BinaryStepsPopTheRightAndPeekTheLeft()
        {
            stack.Push(new Variant(99));
            // 7 / 3 gives 2, and the 99 below it is untouched, so two entries remain. The next
            // step computes 2 - 1 = 1, and the last one tests 1 < 2.
            Assert.Equal(2, Run(C(new Variant(7)), C(new Variant(3)), new ILDIV_S32()).s32);
            Assert.Equal(2, stack.Count);
            Assert.Equal(1, Run(C(new Variant(1)), new ILSUB_S32()).s32);
            Assert.True(Run(C(new Variant(2)), new ILLT_S32()).bo);
        }

        [Fact]
        public void ArithmeticWrapsInItsType()
        {
            // 200 + 100 = 300 wraps to 44, (-128) * (-1) wraps back to -128, and 3 - 5 wraps to
            // 254.
            Assert.Equal(44, Run(C(new Variant((byte)200)), C(new Variant((byte)100)), new ILADD_U8()).u8);
            Assert.Equal(-128, Run(C(new Variant((sbyte)-128)), C(new Variant((sbyte)-1)), new ILMUL_S8()).s8);
            Assert.Equal(uint.MaxValue, Run(C(new Variant(1u)), new ILANEG_U32()).u32);
            Assert.Equal(254, Run(C(new Variant((byte)3)), C(new Variant((byte)5)), new ILSUB_U8()).u8);
        }

        [Fact]
        public void DivisionByZeroGivesTheTypesMaximum()
        {
            // Dividing by zero, and int.MinValue / -1, give the type's largest value, while the
            // double step follows IEEE and gives infinity.
            Assert.Equal(ushort.MaxValue, Run(C(new Variant((ushort)9)), C(new Variant((ushort)0)), new ILDIV_U16()).u16);
            Assert.Equal(int.MaxValue, Run(C(new Variant(int.MinValue)), C(new Variant(-1)), new ILDIV_S32()).s32);
            Assert.Equal(byte.MaxValue, Run(C(new Variant((byte)9)), C(new Variant((byte)0)), new ILREM_U8()).u8);
            Assert.True(Run(C(new Variant(false)), C(new Variant(false)), new ILDIV_BO()).bo);
            Assert.Equal(double.PositiveInfinity, Run(C(new Variant(1.0)), C(new Variant(0.0)), new ILDIV_R64()).r64);
        }

        [Fact]
        public void ShiftsPastTheWidthGiveZero()
        {
            // The shift count is a byte. A count of at least the width gives 0, even for negative
            // signed values. A count of 1 on -8 keeps the sign and gives -4, and 0x81 << 1 keeps
            // only the low byte, 2.
            Assert.Equal(0u, Run(C(new Variant(0x80000000u)), C(new Variant((byte)32)), new ILRIGHT_U32()).u32);
            Assert.Equal(0ul, Run(C(new Variant(ulong.MaxValue)), C(new Variant((byte)64)), new ILRIGHT_U64()).u64);
            Assert.Equal(0, Run(C(new Variant((sbyte)-128)), C(new Variant((byte)8)), new ILRIGHT_S8()).s8);
            Assert.Equal(-4, Run(C(new Variant((short)-8)), C(new Variant((byte)1)), new ILRIGHT_S16()).s16);
            Assert.Equal(0L, Run(C(new Variant(-1L)), C(new Variant((byte)64)), new ILRIGHT_S64()).s64);
            Assert.Equal(2, Run(C(new Variant((byte)0x81)), C(new Variant((byte)1)), new ILLEFT_U8()).u8);
        }

        [Fact]
        public void IfChoosesByTheDeepestEntry()
        {
            // The condition is the deepest of the three entries and the chosen value is left alone
            // on the stack.
            Assert.Equal(10, Run(C(new Variant(true)), C(new Variant(10)), C(new Variant(20)), new ILIF_S32()).s32);
            Assert.Single(stack);
            Assert.Equal(2.5, Run(C(new Variant(false)), C(new Variant(1.5)), C(new Variant(2.5)), new ILIF_R64()).r64);
        }

        [Fact]
        public void ComparisonsFollowTheOperandType()
        {
            // -1 < 1 holds for signed values, while uint.MaxValue < 1 fails. NaN never equals
            // itself, and false >= true fails.
            Assert.True(Run(C(new Variant(-1)), C(new Variant(1)), new ILLT_S32()).bo);
            Assert.False(Run(C(new Variant(uint.MaxValue)), C(new Variant(1u)), new ILLT_U32()).bo);
            Assert.False(Run(C(new Variant(double.NaN)), C(new Variant(double.NaN)), new ILEQ_R64()).bo);
            Assert.False(Run(C(new Variant(false)), C(new Variant(true)), new ILGE_BO()).bo);
            Assert.True(Run(C(new Variant(0L)), new ILLNEG_S64()).bo);
            Assert.True(Run(C(new Variant(true)), C(new Variant(false)), new ILLXOR_BO()).bo);
        }

        [Fact]
        public void ConversionsRewriteTheTopEntry()
        {
            // As the test asserts, -1 as sbyte becomes 255 and 384 becomes -128; -3.7 is cut
            // toward zero; each Run leaves one result, so six entries remain.
            Assert.Equal(255, Run(C(new Variant((sbyte)-1)), new ILTYPE_S8_U16()).u16);
            Assert.Equal(-3, Run(C(new Variant(-3.7)), new ILTYPE_R64_S32()).s32);
            Assert.False(Run(C(new Variant(0u)), new ILTYPE_U32_BO()).bo);
            Assert.Equal(-128, Run(C(new Variant((short)384)), new ILTYPE_S16_S8()).s8);
            Assert.Equal(-1L, Run(C(new Variant(ulong.MaxValue)), new ILTYPE_U64_S64()).s64);
            Assert.Equal(1.0, Run(C(new Variant(true)), new ILTYPE_BO_R64()).r64);
            Assert.Equal(6, stack.Count);
        }

        [Fact]
        public void MathStepsRoundAndClampTheirDigits()
        {
            // 2.5 rounds away from zero to 3. A digit count of -3 or 99 is clamped, so the value
            // is rounded to a whole number or left as it is.
            Assert.Equal(3.0, Run(C(new Variant(2.5)), new ILROUND_R64()).r64);
            Assert.Equal(3.0, Run(C(new Variant(2.5)), C(new Variant(-3)), new ILROUND2_R64()).r64);
            Assert.Equal(0.125, Run(C(new Variant(0.125)), C(new Variant(99)), new ILROUND2_R64()).r64);
            Assert.Equal(-0.75f, Run(C(new Variant(-2.75f)), new ILFRAC_R32()).r32);
            Assert.Equal(8.0, Run(C(new Variant(2.0)), C(new Variant(3.0)), new ILPOW_R64()).r64);
            Assert.Equal(5, Run(C(new Variant(5)), C(new Variant(-2)), new ILMAX_S32()).s32);
            Assert.Equal(1u, Run(C(new Variant(200u)), new ILSIGN_U32()).u32);
        }
    }
}
