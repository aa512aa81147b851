/*
 * Builds the spike percent-difference row of a QC table that has no header. AddColumns lays out
 * nine fixed columns followed by the analyte columns, and AddRowData fills each sample's row in
 * that same order, taking the analyte values from ListRowData. The status text and the per-analyte
 * checks both read only the SpikePercentDifference bit of the QC failure flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace Reporter
{
    public class QcSpikePercentDifferenceTableBuilder : TableRelationsBuilderWithoutHeader
    {
        public static Guid PercentRecoveryId = Guid.NewGuid();

        public QcSpikePercentDifferenceTableBuilder(SampleReporterDataSource dataSource, TableBuilder parentTable)
            : base(dataSource, parentTable)
        {
        }

        /// <summary>
        /// add columns to the table
        /// </summary>
        /// <param name="table">the table to be added to</param>
        protected override void AddColumns(DataTable table, Header header)
        {
            // This column order must match the order AddRowData builds each row in; moving one
            // column shifts every later value into the wrong place.
            table.Columns.Add(new ReporterDataColumn(QcPairSampleTableDefinitions.QcPercentDifferenceColumn, null));
            table.Columns.Add(new ReporterDataColumn(CommonTableDefinitions.RowIndexNumberColumnName, null) { DataType = typeof(int) });
            table.Columns.Add(new ReporterDataColumn(QcTableDefinitions.QcStatusColumnName, null));
            table.Columns.Add(new ReporterDataColumn(Strings.SampleId, null));
            table.Columns.Add(new ReporterDataColumn(CommonTableDefinitions.SampleTypeColumnName, null));
            //add time and signature fields
            table.Columns.Add(new ReporterDataColumn(Strings.ColumnNameAcquisitionTime, null));
            table.Columns.Add(new ReporterDataColumn(Strings.ColumnNameSignedBy, null));
            // The header of the eighth column depends on the signoff setting, but the row always
            // puts an empty string there.
            table.Columns.Add(new ReporterDataColumn(ESSettings.IsQCSignoffEnabled ? Strings.QCSignoff : Strings.ColumnNameReviewedBy, null));
            table.Columns.Add(new ReporterDataColumn(Strings.ColumnNameApprovalStatus, null));

            AddAnalyteColumns(table, header);
        }

        /// <summary>
        /// add row data to the table
        /// </summary>
        /// <param name="row">the row to be added</param>
        /// <param name="sample">table entity</param>
        protected override void AddRowData(List<object> row, Sample sample)
        {
            // Analyte values go in first, then each fixed cell is pushed onto the front, so the
            // inserts below run in reverse column order.
            row.AddRange(this.ListRowData(sample).Cast<object>().ToList());
            //add empty sample type/acquisition time/sign by/reviewed by/approval status columns to the record set
            row.Insert(0, "");
            row.Insert(0, "");
            row.Insert(0, "");
            row.Insert(0, "");
            row.Insert(0, "");

            row.Insert(0, Strings.SpikePercentDifference);
            // Only the SpikePercentDifference bit is kept, so other failure bits on the sample
            // never make this row Failed.
            QcFailureType failure = sample.QcData.QcFailureType & QcFailureType.SpikePercentDifference;
            row.Insert(0, failure == QcFailureType.SpikePercentDifference ? Strings.QcStatusFailed :  Strings.QcStatusPassed);
            row.Insert(0, sample.SampleRowIndex);
            // Resulting row: PercentRecoveryId, SampleRowIndex, status, SpikePercentDifference
            // label, five empty strings, then the analyte values. This matches the nine fixed
            // columns in AddColumns followed by the analytes.
            row.Insert(0, PercentRecoveryId);

            UpdateAnalyteQcStatus(sample, QcSpikePercentDifferenceTableDefinitions.AnalyteDataColumn);
        }

        protected override string DataRelationColumnName
        {
            get { return QcPairSampleTableDefinitions.QcPercentDifferenceColumn; }
        }

        protected override List<double> ListRowData(Sample sample)
        {
            return sample.SpikePercentDifferences;
        }

        protected override bool HasFailedQc(Sample sample, int j)
        {
            return (sample.AnalyteFailedQc[j] & QcFailureType.SpikePercentDifference) == QcFailureType.SpikePercentDifference;
        }

        protected override bool HasRowFailedQc(Sample sample, int j)
        {
            return (sample.AnalyteFailedQc[j] & QcFailureType.SpikePercentDifference) == QcFailureType.SpikePercentDifference;
        }
    }
}
