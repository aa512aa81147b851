/*
 * Builds chart tooltip text. Items labelled "X", the scatter column, get a shutdown tooltip built
 * from their value. Line items get the sample row, sample ID, analyte and mass, recovery,
 * intensity and unit. Their intensity is read from the tooltip table at the item's data row and
 * column, and Formatter fits it within the character budget. Parse splits a series label into its
 * analyte-and-mass and unit parts.
 */
namespace Reporter
{
    using System.Collections;
    using System.Data;
    using CommonControls;
    using Infragistics.UltraChart.Resources;

    public class TooltipLabelRenderer : IRenderLabel
    {
        private readonly DataTable _tooltipDataTable;
        private readonly int _maxCharacters;

        private const int DecimalPlaces = 1;

        public TooltipLabelRenderer(DataTable tooltipDataTable, int maxCharacters)
        {
            _maxCharacters = maxCharacters;
            // A null table leaves the field unset, and the line tooltips depend on it.
            if (tooltipDataTable != null)
            {
                _tooltipDataTable = tooltipDataTable;
            }

        }

        public string ToString(Hashtable context)
        {
            return context["ITEM_LABEL"].ToString() == "X"
                       ? ConstructShutdownTooltip(context)
                       : ConstructInternalStandardTooltip(context);
        }

        private string ConstructInternalStandardTooltip(Hashtable context)
        {
            var analyteAndMass = ParseAnalyteAndMass(context["SERIES_LABEL"].ToString());
            var unit = ParseUnit(context["SERIES_LABEL"].ToString());
            var recovery = ((double)context["DATA_VALUE"]).ToString(Strings.PercentRecoryFormat);
            var rowIndex = (int)context["DATA_ROW"];
            var columnIndex = (int)context["DATA_COLUMN"];
            // DATA_ROW and DATA_COLUMN index the tooltip table that parallels the chart's data
            // table.
            var row = _tooltipDataTable.Rows[rowIndex];
            var toolTipData = (GraphToolTipData)row[columnIndex];
            var sampleRowIndex = toolTipData.SampleRowIndex.ToString(Strings.RowNumberFormat);
            // Uses one decimal place; Formatter switches to scientific notation when fixed-point
            // text would not fit _maxCharacters or would show only zeros.
            var formatter = new Formatter(_maxCharacters, DecimalPlaces, toolTipData.Intensity);
            var intensity = toolTipData.Intensity.ToString(formatter.FormatString);
            var sampleId = toolTipData.SampleId;
            return string.Format(Strings.InternalStandardTooltipFormat, sampleRowIndex, sampleId, analyteAndMass, recovery, intensity, unit);
        }

        private static string ConstructShutdownTooltip(Hashtable context)
        {
            return ((double)context["DATA_VALUE"]).ToString(Strings.ShutdownTooltip);
        }

        public static string ParseAnalyteAndMass(string itemLabel)
        {
            string analyteAndMass;
            string unit;
            Parse(itemLabel, out analyteAndMass, out unit);

            return analyteAndMass;
        }

        private static string ParseUnit(string itemLabel)
        {
            string analyteAndMass;
            string unit;
            Parse(itemLabel, out analyteAndMass, out unit);

            return unit;
        }

        public static void Parse(string itemLabel, out string analyteAndMass, out string unit)
        {
            var index1 = itemLabel.LastIndexOf(CommonTableDefinitions.UnitSeparatorLeft);
            var index2 = itemLabel.LastIndexOf(CommonTableDefinitions.UnitSeparatorRight);

            // Uses the last occurrence of each separator. If the separators were '(' and ')', "Li
            // 7 (cps)" would give "Li 7" and "cps", and the character just before the left
            // separator would also be cut.
            analyteAndMass = itemLabel.Substring(0, index1 - CommonTableDefinitions.UnitSeparatorLeft.Length);
            unit = itemLabel.Substring(index1 + 1, index2 - index1 - CommonTableDefinitions.UnitSeparatorRight.Length);
        }
    }
}
