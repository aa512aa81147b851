/*
 * Supplies a sample table of net intensities: rows come from each sample's net intensities, units
 * from the header's measurement unit, and header equality from the intensity-header comparison.
 */
using System.Collections.Generic;

namespace Reporter
{
    public class NetIntensitiesTableRelationsBuilder : SampleTableRelationsBuilder
    {
        public NetIntensitiesTableRelationsBuilder(SampleReporterDataSource dataSource) : base(dataSource)
        {
            // The only child table, an RSD builder, receives this instance as its parent.
            ChildrenTables = new List<TableRelationsBuilderWithoutHeader>
            {
                new NetIntensityRsdTableBuilder(dataSource, this)
            };
        }

        protected override string GetUnit(HeaderData headerData)
        {
            return headerData.MeasurementUnit;
        }

        protected override List<double> ListRowData(Sample sample)
        {
            return sample.NetIntensities;
        }

        protected override bool HeadersEqual(Header latestHeader, Header header)
        {
            return latestHeader.IntensityHeaderEquals(header);
        }
    }
}
