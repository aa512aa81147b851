/*
 * Default QC-grid formatting: rows that failed get red sample-ID text, header flags come from
 * HeaderHasFailedQcQcGrid, and an analyte cell turns red when the controller reports a failure for
 * its band, column and row index. Column positions come from QcTableDefinitions.
 */
using Infragistics.Shared;
using Infragistics.Win.UltraWinGrid;

namespace Reporter
{
	public class UltraGridFormatterBase : UltraGridFormatter
	{
		public UltraGridFormatterBase(ReporterController reporterController) : base(reporterController)
		{
		}

		protected override void ColourNonAnalyteCells(UltraGridRow row)
		{
			row.Cells[QcTableDefinitions.SampleIdColumn].Appearance.ForeColor = FailedQcTextColor;
		}

		protected override bool HeaderHasFailedQc(string tableName, string columnId)
		{
			return ReporterController.HeaderHasFailedQcQcGrid(tableName, columnId);
		}


		protected override void SetAnalyeCellColour(UltraGridCell cell)
		{
			// Rows whose index cell isn't an int are skipped, so the cast below can't fail.
			if (!(cell.Row.Cells[QcTableDefinitions.RowIndexNumberColumn].Value is int)) return;

			if (ReporterController.AnalyteHasFailedQcForQc(cell.Band.Key, cell.Column.Key, (int)cell.Row.Cells[QcTableDefinitions.RowIndexNumberColumn].Value))
			{
				cell.Appearance.ForeColor = FailedQcTextColor;
			}
		}

		public override int QcTypeColumn { get { return QcTableDefinitions.QcTypeColumn; } }
		protected override int QcStatusColumn { get { return QcTableDefinitions.QcStatusColumn; } }
		protected override int SampleTypeColumn { get { return QcTableDefinitions.SampleTypeColumn; } }
	}
}
