/*
 * Formats a double to a fixed number of significant digits in a given culture and never uses
 * exponent notation. The value is rounded with the "G" format, parsed back, and written in
 * fixed-point form with trailing zeros removed. The culture's minus sign and decimal separator are
 * then put in, and the result is padded with zeros or loses its trailing separator to match the
 * requested count.
 */
using System;
using System.Globalization;

namespace CommonControls
{
    public static class SignificantDigitsFormatterExtension
    {
        /// <summary>
        /// A double holds about 15 reliable decimal digits, so larger requests throw.
        /// </summary>
        private const int MaxSignificantDigits = 15;
        private const string MaxFixedPointFormatString = "F99";

        public static string FormatToSignificantDigits(this double value, int requestedSignificantDigits, NumberFormatInfo numberFormatInfo)
        {
            // NaN and a null culture both give an empty string rather than an exception.
            if (Double.IsNaN(value))
            {
                return "";
            }
            if (numberFormatInfo == null)
            {
                return "";
            }
            if (requestedSignificantDigits <= 0 || requestedSignificantDigits > MaxSignificantDigits)
            {
                throw new ArgumentOutOfRangeException(
                    "requestedSignificantDigits", requestedSignificantDigits,
                    Strings.SignificantDigitsFormatterExtension_FormatToSignificantDigits_AcceptableValues +
                    MaxSignificantDigits);
            }

            var digits = ExtractSignificantDigits(value, requestedSignificantDigits)
                .Replace(CultureInfo.InvariantCulture.NumberFormat.NegativeSign, numberFormatInfo.NegativeSign)
                .Replace(CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator, numberFormatInfo.NumberDecimalSeparator);
            // Example: 0.5 with 3 digits gives "0.5", which counts 1 digit after the separator and
            // the leading zero are dropped.
            var count = GetSignificantDigitsCount(digits, numberFormatInfo.NumberDecimalSeparator, numberFormatInfo.NegativeSign);

            if (requestedSignificantDigits == count)
            {
                return digits;
            }

            if (requestedSignificantDigits > count)
            {
                // The padding needs the separator to be present: "0.5" becomes "0.500", and 5 with
                // 3 digits gives "5." and then "5.00", because trimming zeros keeps the separator.
                return digits + new String('0', requestedSignificantDigits - count);
            }

            // A count above the request happens with integer digits: 1200 with 2 digits gives
            // "1200." (4 digits), and the trailing separator is removed to give "1200".
            if (digits.EndsWith(numberFormatInfo.NumberDecimalSeparator))
            {
                return digits.Replace(numberFormatInfo.NumberDecimalSeparator, "");
            }

            return digits;
        }

        private static string ExtractSignificantDigits(double value, int requiredSignificantDigits)
        {
            string roundingFormat = "G" + requiredSignificantDigits;
            // Round-tripping through G rounds to the significant digits, and F99 then writes the
            // rounded value without an exponent; for example 1200 with 2 digits goes from
            // "1.2E+03" to "1200.000…" to "1200.".
            return Convert.ToDouble(value.ToString(roundingFormat, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture).ToString(MaxFixedPointFormatString, CultureInfo.InvariantCulture).TrimEnd('0');
        }

        private static int GetSignificantDigitsCount(string number, string decimalSeparator, string minusSign)
        {
            // Leading zeros are not significant, so "0.05" counts as 1 digit after the separator
            // and sign are removed.
            return number.Replace(decimalSeparator, "").Replace(minusSign, "").TrimStart('0').Length;
        }
    }
}
