/*
 * Column indexes for the QC standards table, names for its standard and percent recovery columns,
 * and two Guids that Guid.NewGuid creates anew each run.
 */
using System;

namespace Reporter
{
    public class QcStdsTableDefinitions
    {
        public static readonly int RsdColumn = 10;
        public static readonly int PercentRecoveryColumn = 11;
        public static readonly int AnalyteDataColumn = 12;
        public static readonly string QcStdxColumn = "QcStdColumn";
        public static readonly Guid QcStdxColumnId = Guid.NewGuid();
        public static readonly Guid QcStdxParentColumnId = Guid.NewGuid();
        public static readonly string QcStdPercentRecoveryColumn = "QcStdPercentRecovery";
    }
}
