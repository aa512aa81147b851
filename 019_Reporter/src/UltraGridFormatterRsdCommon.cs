/*
 * Shared base for the RSD grids. Both read the RSD sample-type and QC-status columns and never
 * flag headers. HideText sets the QC-status cell to alpha-level text before translating the sample
 * type, and reprocessed rows get alpha-level text instead of transparent text.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

namespace Reporter
{
	public abstract class UltraGridFormatterRsdCommon : UltraGridFormatter
	{
		protected UltraGridFormatterRsdCommon(ReporterController reporterController)
			: base(reporterController)
		{
		}

		public override void HideText(UltraGridRow row)
		{
			if (row.Cells[SampleTableDefinitions.RsdQcStatusColumn].Appearance.ForegroundAlpha != Alpha.UseAlphaLevel)
			{
				row.Cells[SampleTableDefinitions.RsdQcStatusColumn].Appearance.ForegroundAlpha = Alpha.UseAlphaLevel;
			}
			TranslateSampleTypeToSingleChar(row);
		}

		protected override void SetReprocessTextAlpha(UltraGridRow row)
		{
			if (row.Cells[SampleTypeColumn].Appearance.ForegroundAlpha != Alpha.UseAlphaLevel)
			{
				row.Cells[SampleTypeColumn].Appearance.ForegroundAlpha = Alpha.UseAlphaLevel;
			}
		}

		protected override int SampleTypeColumn { get { return SampleTableDefinitions.RsdSampleTypeColumn; } }
		protected override int QcStatusColumn { get { return SampleTableDefinitions.RsdQcStatusColumn; } }

		protected override bool HeaderHasFailedQc(string tableName, string columnId)
		{
			return false;
		}
	}
}
