/*
 * Formats RSD values with standard number formatting within the width and decimal limits, then
 * appends a percent sign; the caption is ignored.
 */
namespace Reporter
{
	public class RsdGridFormatter : GridFormatter
	{
		public RsdGridFormatter(int maxCharacters, int decimalPlaces) : base(maxCharacters, decimalPlaces)
		{
		}

		public override string GetFormatString(double value, string caption = "")
		{
			return new Formatter(MaxCharacters, DecimalPlaces, value, Formatter.FormatType.Standard).FormatString+"%";
		}
	}
}
