/*
 * Child table with one spike percent-difference row per sample, linked to its parent through the
 * QC percent-difference column. AddColumns lays out nine leading columns followed by the analyte
 * columns. AddRowData fills a matching row: it appends the per-analyte values, then inserts the
 * leading cells at index 0 in reverse order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Reporter
{
	public class QcSpikePercentDifferenceTableBuilder : TableRelationsBuilderWithoutHeader
	{
		public static Guid PercentDifferenceId = Guid.NewGuid();

		public QcSpikePercentDifferenceTableBuilder(SampleReporterDataSource dataSource, TableBuilder parentTable) : base(dataSource, parentTable)
		{
		}

		protected override void AddColumns(DataTable table, Header header)
		{
			table.Columns.Add(new ReporterDataColumn(QcPairSampleTableDefinitions.QcPercentDifferenceColumn));
			table.Columns.Add(new ReporterDataColumn(CommonTableDefinitions.RowIndexNumberColumnName) { DataType = typeof(int) });
			table.Columns.Add(new ReporterDataColumn(QcTableDefinitions.QcStatusColumnName));
			table.Columns.Add(new ReporterDataColumn(Strings.SampleId));
			table.Columns.Add(new ReporterDataColumn(CommonTableDefinitions.SampleTypeColumnName));
			table.Columns.Add(new ReporterDataColumn(Strings.ColumnNameAcquisitionTime));
			table.Columns.Add(new ReporterDataColumn(Strings.ColumnNameSignedBy));
			// The reviewer column's caption depends on whether QC sign-off is enabled at the
			// moment the table is built.
			table.Columns.Add(new ReporterDataColumn(ESSettings.IsQCSignoffEnabled ? Strings.QCSignoff : Strings.ColumnNameReviewedBy));
			table.Columns.Add(new ReporterDataColumn(Strings.ColumnNameApprovalStatus));
			AddAnalyteColumns(table, header);
		}

		protected override void AddRowData(List<object> row, Sample sample)
		{
			row.AddRange(ListRowData(sample).Cast<object>().ToList());
			// Each insert at index 0 shifts the earlier cells right. The final order is ID, row
			// index, status, the label (in the sample ID column), then these five blanks for
			// sample type, acquisition time, signed by, reviewer and approval status.
			row.Insert(0, "");
			row.Insert(0, "");
			row.Insert(0, "");
			row.Insert(0, "");
			row.Insert(0, "");
			row.Insert(0, Strings.SpikePercentDifference);
			// Failed when the sample's failure mask contains the spike percent-difference flag,
			// otherwise passed.
			var qcStatus = sample.QcData.QcFailureType & QcFailureType.SpikePercentDifference;
			row.Insert(0, qcStatus == QcFailureType.SpikePercentDifference ? Strings.QcStatusFailed : Strings.QcStatusPassed);
			row.Insert(0, sample.SampleRowIndex);
			row.Insert(0, PercentDifferenceId);
			UpdateAnalyteQcStatus(sample, QcSpikePercentDifferenceTableDefinitions.AnalyteDataColumn);
		}

		protected override string DataRelationColumnName => QcPairSampleTableDefinitions.QcPercentDifferenceColumn;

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
