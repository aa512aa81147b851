/*
 * Concentration RSD table for QC samples that shows NaN instead of an RSD for internal-standard
 * analytes.
 */
namespace Reporter
{
	public class QcConcentrationRsdTableBuilder : ConcentrationRsdTableBuilder
	{
		protected QcConcentrationRsdTableBuilder(SampleReporterDataSource dataSource, TableBuilder parentTable) : base(dataSource, parentTable)
		{
		}

		protected override double GetConcentrationRSD(Sample sample, int i)
		{
			return sample.IsAnalyteInternalStandard[i] ? double.NaN : sample.ConcentrationsRSDs[i];
		}
	}
}
