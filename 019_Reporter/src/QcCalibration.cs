/*
 * Base for QC calibration tables that list one row per sample, with a fixed set of leading columns
 * followed by analyte columns. Subclasses supply the sample id, the calibration Guid written into
 * the relation column, and the pass/fail test. AddColumns and AddRowData must keep the same column
 * order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Reporter
{
    public abstract class QcCalibration : TableRelationsBuilderWithoutHeader
    {
        protected abstract string SampleId { get; }
        protected abstract Guid CalibrationId { get; }

        protected abstract bool HasQcFailed(Sample sample);

        protected QcCalibration(SampleReporterDataSource dataSource, TableBuilder parentTable) : base(dataSource, parentTable)
        {
        }

        protected override void AddColumns(DataTable table, Header header)
        {
            table.Columns.Add(new ReporterDataColumn(DataRelationColumnName));
            table.Columns.Add(new ReporterDataColumn(CommonTableDefinitions.RowIndexNumberColumnName) { DataType = typeof(int) });
            table.Columns.Add(new ReporterDataColumn(QcTableDefinitions.QcStatusColumnName));
            table.Columns.Add(new ReporterDataColumn(Strings.SampleId));
            table.Columns.Add(new ReporterDataColumn(CommonTableDefinitions.SampleTypeColumnName));
            table.Columns.Add(new ReporterDataColumn(Strings.ColumnNameAcquisitionTime));
            table.Columns.Add(new ReporterDataColumn(Strings.ColumnNameSignedBy));
            // Only the reviewer column's caption depends on whether QC sign-off is enabled; the
            // row still leaves this column blank.
            table.Columns.Add(new ReporterDataColumn(ESSettings.IsQCSignoffEnabled ? Strings.QCSignoff : Strings.ColumnNameReviewedBy));
            table.Columns.Add(new ReporterDataColumn(Strings.ColumnNameApprovalStatus));

            AddAnalyteColumns(table, header);
        }

        protected override void AddRowData(List<object> row, Sample sample)
        {
            row.AddRange(ListRowData(sample).Cast<object>().ToList());
            // The inserts at index 0 run in reverse, so the finished row reads CalibrationId,
            // SampleRowIndex, status, SampleId, then five blanks for sample type, acquisition
            // time, signed by, reviewed by and approval status, then the analyte values.
            row.Insert(0, "");
            row.Insert(0, "");
            row.Insert(0, "");
            row.Insert(0, "");
            row.Insert(0, "");
            row.Insert(0, SampleId);

            row.Insert(0, HasQcFailed(sample) ? Strings.QcStatusFailed : Strings.QcStatusPassed);
            row.Insert(0, sample.SampleRowIndex);
            row.Insert(0, CalibrationId);

            UpdateAnalyteQcStatus(sample, QcCalibrationTableDefinitions.AnalyteDataColumn);
        }

        protected override bool HasRowFailedQc(Sample sample, int j)
        {
            return HasFailedQc(sample, j);
        }
    }
}
