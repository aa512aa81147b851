/*
 * Pins the behaviour of the numeric and collection helpers. These are MathHelper exponents, digit
 * counts, rounding up to ten, tolerant comparisons and significant-digit formatting, plus sample
 * statistics and drift, rounding to the nearest half, and CollectionSynchronizer.
 * CollectionSynchronizer pairs target items with source items, either once or for as long as it is
 * connected to an observable source, building missing targets and handing unmatched ones to a
 * destroy callback.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using Xunit;

namespace CommonControls.Tests
{
    public class MathHelperTests
    {
        /// <summary>
        /// The sign is ignored, as -999.9 gives exponent 2 and 3 digits; 0.005 gives exponent 0 and
        /// a single integer digit.
        /// </summary>
        [Theory]
        [InlineData(12345.0, 4, 5)]
        [InlineData(-999.9, 2, 3)]
        [InlineData(0.005, 0, 1)]
        public void ExponentAndIntegerDigits(double number, int exponent, int digits)
        {
            Assert.Equal(exponent, MathHelper.GetExponent(number));
            Assert.Equal(digits, MathHelper.GetIntegerDigitCount(number));
        }

        /// <summary>
        /// Rounds toward positive infinity to a multiple of ten, so 41 gives 50, -15 gives -10, and
        /// 40 stays 40.
        /// </summary>
        [Theory]
        [InlineData(41.0, 50.0)]
        [InlineData(40.0, 40.0)]
        [InlineData(-15.0, -10.0)]
        public void RoundUpByTen(double value, double expected)
        {
            Assert.Equal(expected, MathHelper.RoundUpByTen(value));
        }

        [Fact]
        public void ComparisonsHonourTheTolerance()
        {
            // 1.0 and 1.05 differ by less than the 0.1 tolerance; NaN counts as equal to NaN even
            // at zero tolerance; two nulls are equal, but a value and a null are not.
            Assert.True(MathHelper.Compare(1.0, 1.05, 0.1));
            Assert.False(MathHelper.Compare(1.0, 1.2, 0.1));
            Assert.True(MathHelper.Compare(double.NaN, double.NaN, 0));
            Assert.True(MathHelper.CompareT(10, 12, 3));
            Assert.False(MathHelper.CompareT(10.0, 12.0, 1.0));
            Assert.True(MathHelper.NullableCompareT<double>(null, null, 0.1));
            Assert.False(MathHelper.NullableCompareT<double>(1.0, null, 0.1));
            Assert.True(MathHelper.NullableCompareT<double>(1.0, 1.05, 0.1));
        }

        /// <summary>
        /// Both values are rounded to the given precision first: 1.004 and 1.001 both become 1.00,
        /// so only orEqual makes the result true, while 1.006 becomes 1.01 and is greater.
        /// </summary>
        [Theory]
        [InlineData(1.004, 1.001, 2, false, false)]
        [InlineData(1.004, 1.001, 2, true, true)]
        [InlineData(1.006, 1.001, 2, false, true)]
        public void DblGreaterThanRoundsFirst(double first, double second, int precision, bool orEqual, bool expected)
        {
            Assert.Equal(expected, MathHelper.DblGreaterThan(first, second, precision, orEqual));
        }

        /// <summary>
        /// Trailing zeros are kept, as 0.5 gives "0.500"; large values are rounded without an
        /// exponent, as 1234.5678 gives "1230"; NaN gives an empty string. The invariant format
        /// keeps '.' as the decimal point.
        /// </summary>
        [Theory]
        [InlineData(0.5, 3, "0.500")]
        [InlineData(1234.5678, 3, "1230")]
        [InlineData(0.00123456, 2, "0.0012")]
        [InlineData(-98.76, 3, "-98.8")]
        [InlineData(double.NaN, 3, "")]
        public void SignificantDigits(double value, int digits, string expected)
        {
            Assert.Equal(expected, value.FormatToSignificantDigits(digits, NumberFormatInfo.InvariantInfo));
        }

        [Fact]
        public void SignificantDigitsOutOfRangeThrow()
        {
            // Sixteen significant digits is outside the accepted range and throws.
            Assert.Throws<ArgumentOutOfRangeException>(() => 1.0.FormatToSignificantDigits(16, NumberFormatInfo.InvariantInfo));
        }
    }

    public class StatisticsTests
    {
        [Fact]
        public void SampleAndRelativeStandardDeviation()
        {
            var values = new List<double> { 2, 4, 4, 4, 5, 5, 7, 9 };

            // The mean is 5 and the squared deviations add up to 32, divided by n − 1 = 7; the
            // relative value divides that by the 5 passed in.
            Assert.Equal(Math.Sqrt(32.0 / 7), values.SampleStandardDeviation(), 12);
            Assert.Equal(Math.Sqrt(32.0 / 7) / 5, values.RelativeStandardDeviation(5), 12);
            // 0.03 matches (103 − 100) / 100 for this list.
            Assert.Equal(0.03, new List<double> { 100, 103, 500 }.Drift(), 12);
        }

        [Fact]
        public void FewerThanTwoValuesGiveZero()
        {
            // Fewer than two values, or a null list, give 0 instead of throwing.
            Assert.Equal(0, new List<double> { 7 }.SampleStandardDeviation());
            Assert.Equal(0, new List<double> { 7 }.RelativeStandardDeviation(7));
            Assert.Equal(0, new List<double> { 7 }.Drift());
            Assert.Equal(0, ((List<double>)null).SampleStandardDeviation());
        }
    }

    public class RounderToPointFiveTests
    {
        /// <summary>
        /// 2.3 goes up to 2.5, while 2.25, exactly between two halves, goes down to 2.0; -1.3 goes
        /// to -1.5.
        /// </summary>
        [Theory]
        [InlineData(2.3, 2.5)]
        [InlineData(2.2, 2.0)]
        [InlineData(2.25, 2.0)]
        [InlineData(-1.3, -1.5)]
        public void RoundsToTheNearestHalf(double value, double expected)
        {
            Assert.Equal(expected, RounderToPointFive.Round(value));
        }
    }

    public class CollectionSynchronizerTests
    {
        /// <summary>
        /// A target pairs with a source when it equals the source in lowercase.
        /// </summary>
        private static bool Pair(string source, string target)
        {
            return target == source.ToLowerInvariant();
        }

        [Fact]
        public void SyncPairsTargetsInSourceOrder()
        {
            var destroyed = new List<string>();
            var targets = new List<string> { "b", "x" };

            // "b" is kept and moved after a newly built "a", and the unmatched "x" is handed to
            // the destroy callback.
            CollectionSynchronizer<string, string>.Sync(new[] { "A", "B" }, targets, Pair, s => s.ToLowerInvariant(), destroyed.Add);

            Assert.Equal(new[] { "a", "b" }, targets);
            Assert.Equal(new[] { "x" }, destroyed);
        }

        [Fact]
        public void ConnectedTargetsFollowTheSource()
        {
            var sources = new ObservableCollection<string> { "A", "C" };
            var targets = new List<string> { "c" };
            var destroyed = new List<string>();
            var synchronizer = new CollectionSynchronizer<string, string>();

            // Connecting syncs once at once: "c" is kept and "a" is built in front of it.
            synchronizer.Connect(sources, targets, Pair, s => s.ToLowerInvariant(), destroyed.Add);
            Assert.Equal(new[] { "a", "c" }, targets);

            // Insert gives a, b, c; removing "A" destroys "a"; moving index 1 to 0 gives c, b.
            sources.Insert(1, "B");
            sources.Remove("A");
            sources.Move(1, 0);
            Assert.Equal(new[] { "c", "b" }, targets);
            Assert.Equal(new[] { "a" }, destroyed);

            // Clear destroys the remaining targets in list order, then the two adds rebuild "c"
            // and "b".
            sources.Clear();
            Assert.Empty(targets);
            Assert.Equal(new[] { "a", "c", "b" }, destroyed);
            sources.Add("C");
            sources.Add("B");

            synchronizer.Disconnect();
            sources.Add("D");
            // After Disconnect, source changes no longer reach the targets, so "D" is not added.
            Assert.Equal(2, targets.Count);
        }

        [Fact]
        public void ConnectNeedsANotifyingSource()
        {
            // A plain List raises no change notifications, so Connect rejects it with an
            // ArgumentException.
            Assert.Throws<ArgumentException>(() =>
                new CollectionSynchronizer<string, string>().Connect(new List<string>(), new List<string>(), Pair, s => s, null));
        }
    }
}
