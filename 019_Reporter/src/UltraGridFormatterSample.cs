/*
 * Sample-grid formatting: failed rows get red sample-ID and QC-status text, header flags come from
 * HeaderHasFailedQcSampleGrid, and analyte cells failed for their row get the shared background in
 * bold. The sample-type position comes from QcTableDefinitions and the other positions from
 * SampleTableDefinitions.
 */
using System.Drawing;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

namespace Reporter
{
	public class UltraGridFormatterSample : UltraGridFormatter
	{
		public UltraGridFormatterSample(ReporterController reporterController) : base(reporterController)
		{
		}

		protected override int SampleTypeColumn { get { return QcTableDefinitions.SampleTypeColumn; } }
		protected override int QcStatusColumn { get { return SampleTableDefinitions.QcStatusColumn; } }
		readonly Color DeepPurple = Color.FromArgb(85, 26, 139);

		protected override void ColourNonAnalyteCells(UltraGridRow row)
		{
			row.Cells[SampleTableDefinitions.SampleIdColumn].Appearance.ForeColor = FailedQcTextColor;
			row.Cells[QcStatusColumn].Appearance.ForeColor = FailedQcTextColor;
		}

		protected override bool HeaderHasFailedQc(string tableName, string columnId)
		{
			return ReporterController.HeaderHasFailedQcSampleGrid(tableName, columnId);
		}

		protected override void SetAnalyeCellColour(UltraGridCell cell)
		{
			// The internal-standard colour is checked separately and only in the Concentrations
			// view, so it applies whether or not the cell failed.
			if (cell.Row.Cells[SampleTableDefinitions.RowIndexNumberColumn].Value is int && ReporterController.AnalyteHasFailedQcForSample(cell.Band.Key, cell.Column.Key, (int)cell.Row.Cells[SampleTableDefinitions.RowIndexNumberColumn].Value))
			{
				cell.Appearance.BackColor = FailedQcBackgroundColor;
				cell.Appearance.FontData.Bold = DefaultableBoolean.True;
			}
			if (ReporterController.SelectedTableType == SampleReporterTableType.Concentrations && ReporterController.IsInternalStandardForSample(cell.Band.Key, cell.Column.Key))
			{
				cell.Appearance.ForeColor = DeepPurple;
			}
		}
	}
}
