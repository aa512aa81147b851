using System;

namespace CommonControls
{
    public class MathHelper
    {
        /// <summary>
        /// Returns 1 for zero as well as for negative numbers.
        /// </summary>
        public static int GetSignCount(double number)
        {
            return number > 0 ? 0 : 1;
        }

        /// <summary>
        /// Get exponent of number. Negative numbers are taken by their absolute values.
        /// </summary>
        /// <returns>Exponent of number</returns>
        public static int GetExponent(double number)
        {
            // Magnitudes below 1 give 0, so 0.005 and 5 share exponent 0. 12345 gives log10 of
            // about 4.09, which truncates to 4.
            return Math.Abs(number) < 1 ? 0 : (int)Math.Truncate(Math.Log10(Math.Abs(number)));
        }

        /// <summary>
        /// Get number of integer digits of number. Decimal digits are truncated, Digits and signs
        /// are not counted.
        /// </summary>
        /// <returns>Number of integer digits</returns>
        public static int GetIntegerDigitCount(double number)
        {
            // 12345 gives 5, and 0.5 gives 1.
            return GetExponent(number) + 1;
        }

        public static double RoundUpByTen(double maxIntensity)
        {
            // Rounds up to a multiple of 10: 41 becomes 50, 40 stays 40, -15 becomes -10.
            return Math.Ceiling(maxIntensity/10)*10;
        }

        /// <summary>
        /// Compare two doubles and verify if it is within the tolerance. Result is correct even when the comparison uses
        /// double.Epsilon.
        /// </summary>
        /// <param name="first"></param>
        /// <param name="second"></param>
        /// <param name="tolerance"></param>
        /// <returns></returns>
        public static bool Compare(double first, double second, double tolerance)
        {
            // Equals catches equal infinities and NaN pairs, whose difference is NaN. It also
            // catches tolerance 0, which the strict < could never accept.
            if (first.Equals(second)) return true;
            return Math.Abs(first - second) < tolerance;
        }

        /// <summary>
        /// Compare two generic values and verify if it is within the tolerance. Result is correct even when the comparison uses
        /// double.Epsilon.
        /// </summary>
        /// <param name="first"></param>
        /// <param name="second"></param>
        /// <param name="tolerance"></param>
        /// <returns></returns>
        public static bool CompareT<T>(T first, T second, T tolerance) where T : IComparable<T>
        {
            if (first.Equals(second)) return true;
            // Subtraction, Math.Abs and < are bound at run time. A T without them throws a binder
            // exception here, not at compile time.
            dynamic difference = Math.Abs(first - (dynamic)second); 
            return difference < tolerance;
        }

        /// <summary>
        /// Compare two nullable generic types and verify if it is within the tolerance. Result is correct even when the comparison uses
        /// not defined values.
        /// T must be a value type
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="first"></param>
        /// <param name="second"></param>
        /// <param name="tolerance"></param>
        /// <returns></returns>
        public static bool NullableCompareT<T>(T? first, T? second, T tolerance) where T : struct
        {
            var result = true;
            // Two nulls are equal. Exactly one null is always unequal.
            if ((!first.HasValue && !second.HasValue) || first.Equals(second)) return result;
            if (first.HasValue && second.HasValue)
            {
                dynamic difference = Math.Abs(first - (dynamic)second);
                result = difference < tolerance; 
            }
            else
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Compares two doubles up to a given precision.
        /// Its result is reliable beyond the range of doubles epsilon.
        /// Also checks for or equal if parameter is set to true
        /// </summary>
        /// <param name="first"></param>
        /// <param name="second"></param>
        /// <param name="precision"></param>
        /// <param name="orEqual"></param>
        /// <returns>First > Second</returns>
        public static bool DblGreaterThan(double first, double second, Int32 precision, bool orEqual)
        {
            // Both values are rounded to precision decimals first, so smaller differences count as
            // equal. With precision 2, 1.004 and 1.001 both become 1.00. Math.Round rounds
            // midpoints to even and accepts precision 0 to 15 only.
            var roundedFirst = Math.Round(first, precision);
            var roundedSecond = Math.Round(second, precision);
            var comparison = roundedFirst.CompareTo(roundedSecond);
            var returncode = comparison > 0;
            // True only when not greater, orEqual is set, and the rounded values are equal.
            if (!returncode)
                if (orEqual)
                    if (comparison == 0)
                        returncode = true;
            return returncode;
        }
    }
}
