/*
 * Holds the pair sample table's per-run parent Guid, analyte data column index and percent
 * difference column name.
 */
using System;

namespace Reporter
{
    public class QcPairSampleTableDefinitions
    {
        public static readonly Guid ParentColumnId = Guid.NewGuid();
        public static readonly int AnalyteDataColumn = 12;
        public static readonly string QcPercentDifferenceColumn = "QcPercentDifferenceColumn";
    }
}
