/*
 * Builds the format string used to show a grid number, using a character limit and a decimal-place
 * count fixed at construction. Ordinary values get their format from Formatter, while GetFormat
 * first handles three special inputs.
 */
using System;

namespace Reporter
{
    public class GridFormatter
    {
        protected readonly int MaxCharacters;
        protected readonly int DecimalPlaces;

        public GridFormatter(int maxCharacters, int decimalPlaces)
        {
            MaxCharacters = maxCharacters;
            DecimalPlaces = decimalPlaces;
        }

        public virtual string GetFormatString(Double value, String caption = "")
        {
            return new Formatter(MaxCharacters, DecimalPlaces, value).FormatString;
        }

        public virtual string GetFormat(Double value, String caption = "")
        {
            // NaN is rejected outright, so callers must filter it out before asking for a format.
            if (Double.IsNaN(value))
            {
                throw new System.ArgumentException("Cannot be NaN.");
            }

            // The result is a quoted literal, so the number shows as the text S whatever its
            // value.
            if (Double.MaxValue == value)
            {
                return "\"" + "S" + "\"";
            }
            // The restored value is formatted now and frozen into a quoted literal. If
            // GetFormatString returned "0.0" for 12.5, the result would be "[12.5]" in quotes. The
            // caption is not passed on this path.
            if (BracketedNumber.IsOffset(value))
            {
                Double restored = BracketedNumber.Restore(value);
                String formatString = GetFormatString(restored);
                return "\"" + "[" + restored.ToString(formatString) + "]" + "\"";
            }

            return GetFormatString(value, caption);
        }
    }
}
