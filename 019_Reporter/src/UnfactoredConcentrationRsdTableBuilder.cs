/*
 * Supplies the row data for an RSD table: the base RsdTableBuilder, built from the same data
 * source and parent table, receives each sample's UnfactoredConcentrationsRSDs list.
 */
using System.Collections.Generic;
namespace Reporter
{
    public class UnfactoredConcentrationRsdTableBuilder : RsdTableBuilder
    {
        public UnfactoredConcentrationRsdTableBuilder(SampleReporterDataSource dataSource, TableBuilder parentTable) : base(dataSource, parentTable)
        {
        }

        protected override List<double> ListRowData(Sample sample)
        {
            return sample.UnfactoredConcentrationsRSDs;
        }
    }
}
