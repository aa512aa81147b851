/*
 * Checks the sampled-function helpers on an even grid that starts at 0 with step 0.5: the centroid
 * index, the closest-index lookup and range normalization.
 */
using System;
using Optimization;
using Xunit;

namespace Foundation.Tests
{
    public class OptimizationTests
    {
        private static Function Peak(params double[] y)
        {
            return new Function(new EvenStepX(0, 0.5, y.Length), new SampleValues(Array.AsReadOnly(y)));
        }

        [Theory]
        [InlineData(new double[] { 0, 1, 4, 1, 0 }, 2)]
        [InlineData(new double[] { 0, 0, 1, 4, 1 }, 3)]
        [InlineData(new double[] { 9, 1, 0, 0, 0 }, 0)]
        public void CentroidIndexFollowsTheWeight(double[] y, int expected)
        {
            // The centroid sum(x·y)/sum(y) is 1.0, 1.5 and 0.05 for the three rows, nearest to
            // indices 2, 3 and 0.
            Assert.Equal(expected, Peak(y).CentroidXIndex());
        }

        [Fact]
        public void ZeroOrNegativeWeightGivesTheGridMiddle()
        {
            // With five samples and with four samples, the expected fallback index is 2 in both
            // cases.
            Assert.Equal(2, Peak(0, 0, 0, 0, 0).CentroidXIndex());
            Assert.Equal(2, Peak(0, -1, -3, 0).CentroidXIndex());
        }

        [Fact]
        public void ValuesOutsideTheGridHaveNoIndex()
        {
            var x = new EvenStepX(0, 0.5, 5);
            Assert.Equal(-1, x.ClosestIndexFor(-0.1));
            Assert.Equal(-1, x.ClosestIndexFor(2.1));
            Assert.Equal(4, x.ClosestIndexFor(2.0));
            // 0.25 lies halfway between indices 0 and 1 and is expected to resolve to 1.
            Assert.Equal(1, x.ClosestIndexFor(0.25));
        }

        [Fact]
        public void NormalizationDividesByTheRange()
        {
            var n = Normalization.Normalize(Array.AsReadOnly(new double[] { 2, 6 }));
            // The range is 6 − 2 = 4, so 2 becomes 0.5 and 6 becomes 1.5.
            Assert.Equal(new[] { 0.5, 1.5 }, n);
        }
    }
}
