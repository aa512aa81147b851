/*
 * Formats grid numbers in the Standard style, within a character limit and a number of decimal
 * places, and appends any units found in the column caption.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Reporter 
{
    public class SdGridFormatter : GridFormatter 
    {
        public SdGridFormatter(int maxCharacters, int decimalPlaces) : base(maxCharacters, decimalPlaces)
        {
        }

        public override string GetFormatString(double value, string captionContainsUnits = "")
        {
            return new Formatter(MaxCharacters, DecimalPlaces, value, Formatter.FormatType.Standard).FormatString + ExtractUnits(captionContainsUnits);
        }

        /// <summary>
        /// Gives "" when the caption lacks QcBlanksStdsSample.SplitString. Otherwise it keeps the
        /// text before the split string, with a leading space, so "ppb" + split + "Cu" becomes "
        /// ppb".
        /// </summary>
        public static string ExtractUnits(string captionContainsUnits)
        {
            return (!captionContainsUnits.Contains(QcBlanksStdsSample.SplitString))
                ? ""
                : " " + captionContainsUnits.Remove(captionContainsUnits.IndexOf(QcBlanksStdsSample.SplitString));
        }

    }
}
