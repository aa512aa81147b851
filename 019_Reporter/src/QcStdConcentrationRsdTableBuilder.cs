/*
 * Makes the QC concentration RSD table report pass/fail on the QC standard concentration RSD check
 * alone. AddQcStatusText puts a status cell at the front of a row, and HasFailedQc tests a single
 * analyte's failure flags.
 */
using System.Collections.Generic;

namespace Reporter
{
    /// <summary>
    /// Builds a table of QC Standard Concentration units
    /// </summary>
    public class QcStdConcentrationRsdTableBuilder: QcConcentrationRsdTableBuilder
    {
        // --#--------------------------
        public QcStdConcentrationRsdTableBuilder( SampleReporterDataSource dataSource, TableBuilder parentTable )
            : base(dataSource, parentTable)
        {
        }

        // --#--------------------------
        protected override void AddQcStatusText( List<object> row, Sample sample )
        {

            // keep only the QC standard concentration RSD failure bit
            QcFailureType failType = sample.QcData.QcFailureType;
            // The mask clears every other failure bit, so a sample that failed only other checks
            // still reads as passed.
            failType &= QcFailureType.QcStdConcRsd;
            // Inserting at index 0 puts the status text ahead of the values already in the row.
            row.Insert( 0, ( ( failType == QcFailureType.QcStdConcRsd ) ? Strings.QcStatusFailed : Strings.QcStatusPassed ) );
        }

        // --#--------------------------
        protected override bool HasFailedQc( Sample sample, int j )
        {
            // True whenever the QcStdConcRsd bit is set for analyte j, whatever other bits are
            // also set.
            return ( ( sample.AnalyteFailedQc[j] & QcFailureType.QcStdConcRsd ) == QcFailureType.QcStdConcRsd );
        }
    }

}
