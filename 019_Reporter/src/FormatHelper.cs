/*
 * Builds number-format strings. ExcelFormatter chooses cell formats for exported grid data by band
 * and table type, and FormatHelper builds decimal patterns and tests whether formatted text shows
 * only zeros.
 */
using System.Linq;

namespace Reporter
{
    public class ExcelFormatter
    {
        public static readonly int PercentRecoveryDecimals = 1;

        private static readonly string ExportedIntensitiesCellFormat = "0.0";
        public static readonly string ExportedConcentrationsCellFormat = "0.000";
        public static readonly string ExportedRsdsCellFormat = "0.0%";

        /// <summary>
        /// Sample-band intensities get one decimal and other sample-band tables get three. Any
        /// non-sample band is exported as a percentage with one decimal.
        /// </summary>
        public static string GetFormatString(BandType bandType, SampleReporterTableType tableType)
        {
            if (bandType == BandType.Sample)
            {
                switch (tableType)
                {
                    case SampleReporterTableType.Intensities:
                        return ExportedIntensitiesCellFormat;
                    default:
                        return ExportedConcentrationsCellFormat;
                }
            }
            else
            {
                return ExportedRsdsCellFormat;
            }
        }

        public static string ExporterSdsCellFormat(Infragistics.Win.UltraWinGrid.UltraGridRow gridRow, int currentColumnIndex)
        {
            Infragistics.Win.UltraWinGrid.UltraGridCell gridCell = gridRow.Cells[currentColumnIndex];
            return FormatToOneDecimalWithUnits(SdGridFormatter.ExtractUnits(gridCell.Column.Header.Caption));
        }

        /// <summary>
        /// Quoted text in a number format is printed literally, so units mg give the format 0.0"
        /// mg", which shows 12.3 as 12.3 mg.
        /// </summary>
        public static string FormatToOneDecimalWithUnits(string units)
        {
            return "0.0\" " + units + "\"";
        }
    }

    public class FormatHelper
    {
        /// <summary>
        /// For 3 decimals this gives 0.000; for 0 it gives "0." with a trailing point.
        /// </summary>
        public static string GetDecimalFormatString(int decimals)
        {
            return "0." + new string('0', decimals);
        }

        /// <summary>
        /// True when the text holds only minus signs, points and zeros, so -0.00 counts as zero;
        /// empty text also returns true.
        /// </summary>
        public static bool AllDigitsAreZero(string numberAsText)
        {
            return numberAsText.All(character => (character == '-') || (character == '.') || (character == '0'));
        }
    }
}
