/*
 * Holds fixed column indexes for the blank, standard and QC sample table, plus a parent column
 * Guid that Guid.NewGuid creates anew each time the program runs.
 */
using System;

namespace Reporter
{
    public class QcBlankStdSampleTableDefinitions
    {
        public static readonly Guid ParentColumnId = Guid.NewGuid();
        public static readonly int RsdColumn = 11;
        public static readonly int PercentRecoveryColumn = 12;
        public static readonly int SdColumn = 13;
        public static readonly int SlopeColumn = 14;
        public static readonly int InterceptColumn = 15;
        public static readonly int CorrelationCoefficientColumn = 16;
        public static readonly int AnalyteDataColumn = 17;
    }
}
