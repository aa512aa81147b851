/*
 * A concentration RSD table builder that reports NaN instead of an RSD for internal-standard
 * analytes.
 */
namespace Reporter
{
    public class QcConcentrationRsdTableBuilder : ConcentrationRsdTableBuilder
    {
        protected QcConcentrationRsdTableBuilder(SampleReporterDataSource dataSource, TableBuilder parentTable)
            : base(dataSource, parentTable)
        {
        }
        
        protected override double GetConcentrationRSD(Sample sample, int i)
        {
            // Index i picks the same analyte in IsAnalyteInternalStandard and ConcentrationsRSDs.
            if (!sample.IsAnalyteInternalStandard[i])
            {
                return sample.ConcentrationsRSDs[i];
            }
            return double.NaN;
        }
    }
}
