/*
 * Sample RSD grid formatting: failed rows get red RSD and QC-status text, and analyte cells failed
 * for their row get the shared failed-QC background in bold. In the Concentrations view,
 * internal-standard columns get purple text.
 */
using System.Drawing;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

namespace Reporter
{
	public class UltraGridFormatterRsd : UltraGridFormatterRsdCommon
	{
		public UltraGridFormatterRsd(ReporterController reporterController) : base(reporterController)
		{
		}

		protected override void ColourNonAnalyteCells(UltraGridRow row)
		{
			row.Cells[SampleTableDefinitions.RsdColumn].Appearance.ForeColor = FailedQcTextColor;
			row.Cells[SampleTableDefinitions.RsdQcStatusColumn].Appearance.ForeColor = FailedQcTextColor;
		}

		protected override void SetAnalyeCellColour(UltraGridCell cell)
		{
			// The two checks are independent, so a failed internal-standard cell gets both the
			// background and the purple text.
			if (cell.Row.Cells[SampleTableDefinitions.RsdRowIndexNumberColumn].Value is int && ReporterController.AnalyteHasFailedQcForSample(cell.Band.Key, cell.Column.Key, (int)cell.Row.Cells[SampleTableDefinitions.RsdRowIndexNumberColumn].Value))
			{
				cell.Appearance.BackColor = FailedQcBackgroundColor;
				cell.Appearance.FontData.Bold = DefaultableBoolean.True;
			}
			if (ReporterController.SelectedTableType == SampleReporterTableType.Concentrations && ReporterController.IsInternalStandardForSample(cell.Band.Key, cell.Column.Key))
			{
				cell.Appearance.ForeColor = Color.FromArgb(85, 26, 139);
			}
		}
	}
}
