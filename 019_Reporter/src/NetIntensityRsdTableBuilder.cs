/*
 * Supplies each sample's net-intensity RSD values as the row data for the RSD table layout
 * inherited from RsdTableBuilder.
 */
using System.Collections.Generic;

namespace Reporter
{
    public class NetIntensityRsdTableBuilder : RsdTableBuilder
    {
        public NetIntensityRsdTableBuilder(SampleReporterDataSource dataSource, TableBuilder parentTable) : base(dataSource, parentTable)
        {
        }

        protected override List<double> ListRowData(Sample sample)
        {
            return sample.NetIntensitiesRSDs;
        }
    }
}
