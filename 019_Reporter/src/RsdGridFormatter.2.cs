/*
 * Formats RSD grid values with the standard numeric format and adds a percent sign.
 */
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

namespace Reporter
{
    public class RsdGridFormatter : GridFormatter
    {
        public RsdGridFormatter(int maxCharacters, int decimalPlaces) : base(maxCharacters, decimalPlaces)
        {
        }

        /// <summary>
        /// The caption is ignored, and the Formatter's output always gets a trailing "%".
        /// </summary>
        public override string GetFormatString(double value, string caption = "")
        {
            return new Formatter(MaxCharacters, DecimalPlaces, value, Formatter.FormatType.Standard).FormatString + "%";
        }
    }
}
