/*
 * Holds the analyte data column index for the percent recovery table.
 */
namespace Reporter
{
    public class QcPercentRecoveryTableDefinitions
    {
        public static readonly int AnalyteDataColumn = 9;
    }
}
