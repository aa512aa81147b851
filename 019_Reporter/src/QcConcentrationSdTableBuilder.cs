/*
 * Builds the child QC tables that show, for each sample, the per-analyte concentration standard
 * deviation and the internal standard percent recovery. Each builder defines its columns, appends
 * the sample's per-analyte values, then prepends fixed leading cells so each row lines up with the
 * columns. The first cell carries a static Guid in the relation column linking these rows to the
 * parent table. Failures are read by testing the matching QcFailureType bit.
 */
namespace Reporter
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    public class QcConcentrationSdTableBuilder : TableRelationsBuilderWithoutHeader
    {
        /// <summary>
        /// Created once per process. Every row this builder makes carries this value in its first
        /// cell.
        /// </summary>
        public static Guid ConcentrationSdId = Guid.NewGuid();
        public static readonly string QcSampleParentColumnForConcentrationSd = "QcSampleConcSd";
        /// <summary>
        /// Fourth column added by AddColumns. In these rows it holds the QC label rather than a
        /// sample id.
        /// </summary>
        public static readonly int SampleIdColumn = 3;
        /// <summary>
        /// Grows with every analyte column this instance adds and is never reset, so a later
        /// AddColumns call keeps counting from where the last one stopped.
        /// </summary>
        private int _headerUniqueCounter;

        public QcConcentrationSdTableBuilder(SampleReporterDataSource dataSource, TableBuilder parentTable)
            : base(dataSource, parentTable)
        {
        }

        /// <summary>
        /// Nine fixed columns come first, in the order AddRowData fills them, followed by one
        /// double column per analyte. The eighth caption depends on whether QC sign-off is enabled.
        /// </summary>
        protected override void AddColumns(DataTable table, Header header)
        {
            table.Columns.Add(new ReporterDataColumn(QcSampleParentColumnForConcentrationSd));
            table.Columns.Add(new ReporterDataColumn(CommonTableDefinitions.RowIndexNumberColumnName) { DataType = typeof(int) });
            table.Columns.Add(new ReporterDataColumn(QcTableDefinitions.QcStatusColumnName));
            table.Columns.Add(new ReporterDataColumn(Strings.SampleId));
            table.Columns.Add(new ReporterDataColumn(CommonTableDefinitions.SampleTypeColumnName));
            table.Columns.Add(new ReporterDataColumn(Strings.ColumnNameAcquisitionTime));
            table.Columns.Add(new ReporterDataColumn(Strings.ColumnNameSignedBy));
            table.Columns.Add(new ReporterDataColumn(ESSettings.IsQCSignoffEnabled ? Strings.QCSignoff : Strings.ColumnNameReviewedBy));
            table.Columns.Add(new ReporterDataColumn(Strings.ColumnNameApprovalStatus));
            AddAnalyteColumns(table, header);
        }

        protected override void AddRowData(List<object> row, Sample sample)
        {
            // Each insert at index 0 pushes earlier cells right, so the inserts run in reverse.
            // The finished row is id, row index, QC status, label, five empty cells, then the
            // analyte values.
            row.AddRange(ListRowData(sample).Cast<object>().ToList());
            row.Insert(0, string.Empty);
            row.Insert(0, string.Empty);
            row.Insert(0, string.Empty);
            row.Insert(0, string.Empty);
            row.Insert(0, string.Empty);
            row.Insert(0, Strings.SampleConcentrationSd);
            // Only the SampleConcentrationSd bit decides this row's status. Other failure bits are
            // ignored.
            var isQcFailed = (sample.QcData.QcFailureType & QcFailureType.SampleConcentrationSd) == QcFailureType.SampleConcentrationSd;
            row.Insert(0, isQcFailed ? Strings.QcStatusFailed : Strings.QcStatusPassed);
            row.Insert(0, sample.SampleRowIndex);
            row.Insert(0, ConcentrationSdId);
            UpdateAnalyteQcStatus(sample, QcPercentRecoveryTableDefinitions.AnalyteDataColumn);
        }

        protected override List<double> ListRowData(Sample sample)
        {
            return sample.QcSampleConcentrationSd;
        }

        protected override string DataRelationColumnName
        {
            get { return QcSampleParentColumnForConcentrationSd; }
        }

        protected override bool HasFailedQc(Sample sample, int j)
        {
            // j indexes the sample's per-analyte failure flags, tested for the same bit as the row
            // status.
            return (sample.AnalyteFailedQc[j] & QcFailureType.SampleConcentrationSd) == QcFailureType.SampleConcentrationSd;
        }

        protected override void AddAnalyteColumns(DataTable table, Header header)
        {
            foreach (var headerData in header.HeaderData)
            {
                table.Columns.Add(new ReporterDataColumn(GenerateUniqueCaptionWithUnits(headerData), headerData) { DataType = typeof(double) });
            }
        }

        /// <summary>
        /// For two analytes whose unit is U, this yields U, separator, 0 and then U, separator, 1.
        /// </summary>
        private string GenerateUniqueCaptionWithUnits(HeaderData headerData)
        {
            // A counter is appended so that columns with the same unit get distinct names
            // and the grid does not merge their headers.
            return GetUnit(headerData) + QcBlanksStdsSample.SplitString + _headerUniqueCounter++;
        }

        private static string GetUnit(HeaderData headerData)
        {
            return headerData.SampleUnit;
        }
    }

    /// <summary>
    /// Inherits its columns and relation from the percent recovery builder but fills rows with
    /// internal standard recovery values.
    /// </summary>
    public class QcSamplePercentRecoveryTableBuilder : QcPercentRecoveryTableBuilder
    {
        public QcSamplePercentRecoveryTableBuilder(SampleReporterDataSource dataSource, TableBuilder parentTable) : base(dataSource, parentTable)
        {
        }

        protected override void AddRowData(List<object> row, Sample sample)
        {
            // Uses the same cell layout as the concentration SD row, with the inherited
            // PercentRecoveryId in the first cell.
            row.AddRange(ListRowData(sample).Cast<object>().ToList());
            row.Insert(0, string.Empty);
            row.Insert(0, string.Empty);
            row.Insert(0, string.Empty);
            row.Insert(0, string.Empty);
            row.Insert(0, string.Empty);
            row.Insert(0, Strings.SampleIntStdPercentRecovery);
            var isQcFailed = (sample.QcData.QcFailureType & QcFailureType.SampleIntStdPercentRecovery) == QcFailureType.SampleIntStdPercentRecovery;
            row.Insert(0, isQcFailed ? Strings.QcStatusFailed : Strings.QcStatusPassed);
            row.Insert(0, sample.SampleRowIndex);
            row.Insert(0, PercentRecoveryId);
            UpdateAnalyteQcStatus(sample, QcPercentRecoveryTableDefinitions.AnalyteDataColumn);
        }

        protected override List<double> ListRowData(Sample sample)
        {
            return sample.QcSampleISPercentRecovery;
        }

        protected override bool HasFailedQc(Sample sample, int j)
        {
            return (sample.AnalyteFailedQc[j] & QcFailureType.SampleIntStdPercentRecovery) ==
                QcFailureType.SampleIntStdPercentRecovery;
        }
    }
}
