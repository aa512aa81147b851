/*
 * Holds the analyte data column index for the spike percent difference table.
 */
namespace Reporter
{
    public class QcSpikePercentDifferenceTableDefinitions
    {
        public static readonly int AnalyteDataColumn = 9;
    }
}
