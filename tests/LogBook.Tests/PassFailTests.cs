/*
 * Checks how a performance check decides pass or fail. An expression result combines two analytes'
 * intensities through an operator. Each result holds criteria that compare its value with a target
 * through a comparer. The check passes only while every result's criteria hold. The two helpers
 * wire criteria and expression results into both sides of these links so the check sees them.
 */
using DRALAREN.PelsaRa.LogBook.Models;
using DRALAREN.PelsaRa.LogBook.Models.Comparers;
using DRALAREN.PelsaRa.LogBook.Models.Operators;
using Xunit;

namespace LogBook.Tests
{
    /// <summary>
    /// The pass/fail engine. Comparers and operators are taken from their Instance fields, the
    /// objects GetComparer/GetOperator hand out: under Mono those lookups scan the assembly's
    /// types, reach its WPF classes and throw ReflectionTypeLoadException.
    /// </summary>
    public class PassFailTests
    {
        /// <summary>
        /// Sets the criteria's AnalysisResult and also adds it to the result's Criterias, so both
        /// directions of the link exist before TargetAchieved or IsPassed is read.
        /// </summary>
        private static Criteria Criterion(AnalysisResult result, LogBookComparer comparer, double target)
        {
            var criteria = new Criteria { AnalysisResult = result, Comparer = comparer, Target = target };
            result.Criterias.Add(criteria);
            return criteria;
        }

        /// <summary>
        /// Names the result left/right and adds it to the check, so the check's pass state includes
        /// it.
        /// </summary>
        private static ExpressionAnalysisResult Ratio(PerformanceCheck check, string left, string right, LogBookOperator op)
        {
            var result = new ExpressionAnalysisResult
            {
                Name = left + "/" + right, LeftAnalyte = check.Analytes[left], RightAnalyte = check.Analytes[right], Operator = op
            };
            check.AnalysisResults.Add(result);
            return result;
        }

        [Fact]
        public void DailyCheckPassesOnlyWhenEveryResultReachesItsCriteria()
        {
            var check = new PerformanceCheck { PerformanceCheckMode = PerformanceCheckMode.Std };
            check.Analytes.Add(new Analyte { Name = "Ce", Unit = "cps", Intensity = 150000 });
            check.Analytes.Add(new Analyte { Name = "Ce++", Unit = "cps", Intensity = 3900 });
            check.Analytes.Add(new Analyte { Name = "CeO", Unit = "cps", Intensity = 2700 });
            var ce = new IntensityAnalysisResult { Name = "Ce", Analyte = check.Analytes["Ce"] };
            check.AnalysisResults.Add(ce);
            // 150000 cps against a floor of 100000 passes.
            Criterion(ce, GreaterComparer.Instance, 100000);
            // Ce++/Ce is 2.6 %, CeO/Ce 1.8 %: targets are fractions, compared as percentages.
            var doubleCharged = Ratio(check, "Ce++", "Ce", PercentageOperator.Instance);
            // The target 0.03 stands for 3 %, which the 2.6 % ratio stays under.
            Criterion(doubleCharged, LessOrEqualComparer.Instance, 0.03);
            var oxide = Ratio(check, "CeO", "Ce", PercentageOperator.Instance);
            // 0.025 stands for 2.5 %, above the 1.8 % oxide ratio.
            Criterion(oxide, LessOrEqualComparer.Instance, 0.025);

            // 3900 / 150000 = 0.026, reported as 2.6; it is compared rounded to 10 decimal places
            // because the division is not exact in binary.
            Assert.Equal(2.6, doubleCharged.Value, 10);
            Assert.Equal("%", doubleCharged.Unit);
            Assert.True(check.IsPassed);

            // 4500 / 150000 is above the 2.5 % limit, and one failed result is enough to fail the
            // whole check.
            check.Analytes["CeO"].Intensity = 4500; // 3 % oxides
            Assert.False(oxide.TargetAchieved);
            Assert.False(check.IsPassed);
        }

        [Fact]
        public void OnlyPercentageTargetsAreScaled()
        {
            var check = new PerformanceCheck();
            check.Analytes.Add(new Analyte { Name = "ClO", Unit = "cps", Intensity = 2 });
            check.Analytes.Add(new Analyte { Name = "Co", Unit = "cps", Intensity = 100 });
            // DivideOperator gives 2 / 100 = 0.02 with no scaling to a percentage.
            var divided = Ratio(check, "ClO", "Co", DivideOperator.Instance);
            var intensity = new IntensityAnalysisResult { Name = "Co", Analyte = check.Analytes["Co"] };

            // 0.02 against 0.03 unscaled; the intensity 100 against 150 unscaled.
            Assert.True(Criterion(divided, LessComparer.Instance, 0.03).TargetAchieved);
            Assert.True(Criterion(intensity, LessComparer.Instance, 150).TargetAchieved);
            // A result with no criteria at all counts as having reached its target.
            Assert.True(new IntensityAnalysisResult { Analyte = check.Analytes["Co"] }.TargetAchieved);
        }

        [Fact]
        public void OperatorsCalculateAndNameTheirUnit()
        {
            var check = new PerformanceCheck();
            check.Analytes.Add(new Analyte { Name = "A", Unit = "cps", Intensity = 25 });
            check.Analytes.Add(new Analyte { Name = "B", Unit = "cps", Intensity = 200 });

            // 25 + 200.
            Assert.Equal(225, Ratio(check, "A", "B", AddOperator.Instance).Value);
            // Units combine by operator: a sum or difference keeps cps, a product squares it, and
            // a quotient of two cps values has no unit.
            Assert.Equal("cps", Ratio(check, "A", "B", SubtractOperator.Instance).Unit);
            Assert.Equal("cps2", Ratio(check, "A", "B", MultiplyOperator.Instance).Unit);
            Assert.Equal(string.Empty, Ratio(check, "A", "B", DivideOperator.Instance).Unit);
            // 25 / 200 × 100 = 12.5.
            Assert.Equal(12.5, PercentageOperator.Instance.Calculate(25, 200));
            // Division by zero follows IEEE floating-point arithmetic instead of throwing.
            Assert.Equal(double.PositiveInfinity, DivideOperator.Instance.Calculate(1, 0));
            Assert.Equal(OperatorType.Percentage, PercentageOperator.Instance.OperatorType);
        }

        [Fact]
        public void ComparersTestTheMeasuredValueAgainstTheTarget()
        {
            // Greater is strict, so equal values fail, while LessOrEqual lets them pass.
            Assert.False(GreaterComparer.Instance.Compare(5, 5));
            Assert.True(LessOrEqualComparer.Instance.Compare(5, 5));
            // For these comparers, NaN on either side makes the comparison fail, as in ordinary
            // double comparisons.
            Assert.False(LessComparer.Instance.Compare(double.NaN, 5));
            Assert.False(LessOrEqualComparer.Instance.Compare(5, double.NaN));
            // CheckRightOperator ignores the value and passes for any non-zero target, NaN too.
            Assert.True(CheckRightOperatorComparer.Instance.Compare(0, double.NaN));
            // A zero target fails whatever the value.
            Assert.False(CheckRightOperatorComparer.Instance.Compare(7, 0));
            Assert.Equal(ComparerType.LessOrEqual, LessOrEqualComparer.Instance.ComparerType);
        }
    }
}
