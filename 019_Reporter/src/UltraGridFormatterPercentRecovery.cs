/*
 * Base QC formatting, but the sample type is read from the sample table's RSD sample-type column.
 */
namespace Reporter
{
	public class UltraGridFormatterPercentRecovery : UltraGridFormatterBase
	{
		public UltraGridFormatterPercentRecovery(ReporterController reporterController) : base(reporterController)
		{
		}

		protected override int SampleTypeColumn { get { return SampleTableDefinitions.RsdSampleTypeColumn; } }
	}
}
