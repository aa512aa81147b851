using Infragistics.Win.UltraWinGrid;

namespace Reporter
{
	public class UltraGridFormatterQc : UltraGridFormatterBase
	{
		public UltraGridFormatterQc(ReporterController reporterController) : base(reporterController)
		{
		}

		/// <summary>
		/// Overrides are intentionally empty. In the QC grid only headers are coloured.
		/// </summary>
		protected override void ColourNonAnalyteCells(UltraGridRow row)
		{
			//Don't highlight SampleId cell for Qc grid.
		}

		protected override void SetAnalyeCellColour(UltraGridCell cell)
		{
			//Don't highlight analyte cell for Qc grid.
		}
	}
}
