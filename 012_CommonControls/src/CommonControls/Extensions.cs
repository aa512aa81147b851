/*
 * Statistics helpers on collections of doubles that return 0 for null input or input too small to
 * measure.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CommonControls
{
    public static class Extensions
    {
        /// <summary>
        /// Computes the standard deviation of a set of values.
        /// </summary>
        public static double SampleStandardDeviation(this ICollection<double> values)
        {
            if (null == values)
            {
                return 0;
            }

            var count = values.Count;
            if (count <= 1)
            {
                return 0;
            }

            var average = values.Average();
            // With n - 1 as divisor, {2, 4} has average 3, squared differences 1 + 1 = 2, and
            // result sqrt(2 / 1) ≈ 1.414.
            return SampleStandardDeviation(values, average, count);
        }

        public static double RelativeStandardDeviation(this ICollection<double> values, double average)
        {
            if (null == values)
            {
                return 0;
            }

            var count = values.Count;
            if (count <= 1)
            {
                return 0;
            }

            // The average comes from the caller and is not computed here; an average of 0 makes
            // the double division yield infinity or NaN.
            return SampleStandardDeviation(values, average, count)/average;
        }

        private static double SampleStandardDeviation(IEnumerable<double> values, double average, int count)
        {
            double sumOfSquaresOfDifferences = values.Sum(value => (value - average)*(value - average));
            return Math.Sqrt(sumOfSquaresOfDifferences/(count - 1));
        }

        public static double Drift(this IList<double> values)
        {
            if (null == values)
            {
                return 0;
            }
            if (values.Count < 2)
            {
                return 0;
            }
            // Only the first two elements are used: {100, 110} gives |110 - 100| / 100 = 0.1, and
            // any later values are ignored.
            return Math.Abs(values[1] - values[0])/values[0];
        }
    }
}
