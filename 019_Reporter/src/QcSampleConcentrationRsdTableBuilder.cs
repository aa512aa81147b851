/*
 * Specializes the QC concentration RSD table so its column heading, row status and per-analyte
 * failure check all use only the sample-concentration RSD flag.
 */
using System.Collections.Generic;
namespace Reporter
{
    public class QcSampleConcentrationRsdTableBuilder : QcConcentrationRsdTableBuilder
    {
        public QcSampleConcentrationRsdTableBuilder(SampleReporterDataSource dataSource, TableBuilder parentTable)
            : base(dataSource, parentTable)
        { }

        protected override string GetSampleColumnText()
        {
            return Strings.SampleConcentrationRsd;
        }

        protected override void AddQcStatusText(List<object> row, Sample sample)
        {
            // Masking keeps just this flag, so other failure types set on the sample don't mark
            // this row failed.
            var status = sample.QcData.QcFailureType & QcFailureType.SampleConcentrationRsd;
            // Inserting at index 0 places the status first in the row.
            row.Insert(0, (status == QcFailureType.SampleConcentrationRsd) ? Strings.QcStatusFailed : Strings.QcStatusPassed);
        }

        protected override bool HasFailedQc(Sample sample, int j)
        {
            // j selects the analyte and gets the same single-flag mask test.
            return (sample.AnalyteFailedQc[j] & QcFailureType.SampleConcentrationRsd) == QcFailureType.SampleConcentrationRsd;
        }
    }
}
