/*
 * Sample builder for unfactored concentrations: row values come from the sample's unfactored list,
 * and header equality uses ConcentrationHeaderEquals. It attaches one RSD child builder.
 */
using System.Collections.Generic;

namespace Reporter
{
	public class UnfactoredConcentrationsTableRelationsBuilder : SampleTableRelationsBuilder
	{
		public UnfactoredConcentrationsTableRelationsBuilder(SampleReporterDataSource dataSource)
			: base(dataSource)
		{
			ChildrenTables = new List<TableRelationsBuilderWithoutHeader> { new UnfactoredConcentrationRsdTableBuilder(dataSource, this) };
		}

		protected override string GetUnit(HeaderData headerData)
		{
			// Internal standards get an empty unit.
			return headerData.IsInternalStandard ? "" : headerData.SampleUnit;
		}

		protected override List<double> ListRowData(Sample sample)
		{
			return sample.UnfactoredConcentrations;
		}

		protected override bool HeadersEqual(Header latestHeader, Header header)
		{
			return latestHeader.ConcentrationHeaderEquals(header);
		}
	}
}
