/*
 * RSD formatting for the QC grid: failed rows get red RSD text, and an analyte cell turns red when
 * the QC-grid lookup reports a failure for its row index. Rows without an int index are skipped.
 */
using Infragistics.Win.UltraWinGrid;

namespace Reporter
{
	public class UltraGridFormatterRsdQc : UltraGridFormatterRsdCommon
	{
		public UltraGridFormatterRsdQc(ReporterController reporterController) : base(reporterController)
		{
		}

		protected override void ColourNonAnalyteCells(UltraGridRow row)
		{
			row.Cells[SampleTableDefinitions.RsdColumn].Appearance.ForeColor = FailedQcTextColor;
		}

		protected override void SetAnalyeCellColour(UltraGridCell cell)
		{
			if (!(cell.Row.Cells[SampleTableDefinitions.RsdRowIndexNumberColumn].Value is int)) return;

			if (ReporterController.AnalyteHasFailedQcForQc(cell.Band.Key, cell.Column.Key, (int)cell.Row.Cells[SampleTableDefinitions.RsdRowIndexNumberColumn].Value))
			{
				cell.Appearance.ForeColor = FailedQcTextColor;
			}
		}
	}
}
