/*
 * Builds a QC table with one row per sample, holding that sample's per-analyte percent recoveries
 * beneath a parent table. AddColumns lays out nine leading columns followed by the analyte
 * columns. AddRowData fills a row in the same order: it appends the recovery values, then inserts
 * nine leading cells at the front. Pass/fail is judged only on the percent-recovery failure flag.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Reporter
{
    public class QcPercentRecoveryTableBuilder : TableRelationsBuilderWithoutHeader
    {
        /// <summary>
        /// Created once per process and shared by every instance; each row writes it into the
        /// relation column.
        /// </summary>
        public static Guid PercentRecoveryId = Guid.NewGuid();

        public QcPercentRecoveryTableBuilder(SampleReporterDataSource dataSource, TableBuilder parentTable) : base(dataSource, parentTable)
        {
        }

        protected override void AddColumns(DataTable table, Header header)
        {
            table.Columns.Add(new ReporterDataColumn(QcStdsTableDefinitions.QcStdPercentRecoveryColumn));
            table.Columns.Add(new ReporterDataColumn(CommonTableDefinitions.RowIndexNumberColumnName) { DataType = typeof(int) });
            table.Columns.Add(new ReporterDataColumn(QcTableDefinitions.QcStatusColumnName));
            table.Columns.Add(new ReporterDataColumn(Strings.SampleId));
            table.Columns.Add(new ReporterDataColumn(CommonTableDefinitions.SampleTypeColumnName));
            table.Columns.Add(new ReporterDataColumn(Strings.ColumnNameAcquisitionTime));
            table.Columns.Add(new ReporterDataColumn(Strings.ColumnNameSignedBy));
            table.Columns.Add(new ReporterDataColumn(ESSettings.IsQCSignoffEnabled ? Strings.QCSignoff : Strings.ColumnNameReviewedBy));
            table.Columns.Add(new ReporterDataColumn(Strings.ColumnNameApprovalStatus));
            // The analyte columns come after the nine fixed columns, so the row cells must also
            // start with exactly nine values.
            AddAnalyteColumns(table, header);
        }

        protected override void AddRowData(List<object> row, Sample sample)
        {
            row.AddRange(ListRowData(sample).Cast<object>().ToList());
            // Each insert goes to position 0, so the cells end up in reverse order of the calls:
            // Guid, row index, status, label, then five blanks, which line up with the nine fixed
            // columns.
            row.Insert(0, "");
            row.Insert(0, "");
            row.Insert(0, "");
            row.Insert(0, "");
            row.Insert(0, "");
            row.Insert(0, Strings.PercentRecovery);
            // Masks out every flag except percent recovery, so other QC failures still show as
            // passed here.
            QcFailureType fail = sample.QcData.QcFailureType & QcFailureType.QcStdPercentRecovery;
            row.Insert(0, fail == QcFailureType.QcStdPercentRecovery ? Strings.QcStatusFailed : Strings.QcStatusPassed);
            row.Insert(0, sample.SampleRowIndex);
            row.Insert(0, PercentRecoveryId);
            UpdateAnalyteQcStatus(sample, QcPercentRecoveryTableDefinitions.AnalyteDataColumn);
        }

        protected override string DataRelationColumnName
        {
            get { return QcStdsTableDefinitions.QcStdPercentRecoveryColumn; }
        }

        protected override List<double> ListRowData(Sample sample)
        {
            return sample.QcStdPercentRecoveries;
        }

        protected override bool HasFailedQc(Sample sample, int j)
        {
            // Runs the same flag test as the row status, but on analyte j's own flags.
            return (sample.AnalyteFailedQc[j] & QcFailureType.QcStdPercentRecovery) == QcFailureType.QcStdPercentRecovery;
        }
    }
}
