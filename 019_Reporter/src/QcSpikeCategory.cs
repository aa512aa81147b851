/*
 * Builds the spike category table. The base gets a new QcSpike as its child table. Each row gets
 * the table id, the pair sample parent Guid and the spikes label in front, inserted at index 0 in
 * reverse so the order matches the columns.
 */
using System.Collections.Generic;
using System.Data;

namespace Reporter
{
    public class QcSpikeCategory : QcCategory
    {
        public QcSpikeCategory(SampleReporterDataSource dataSource)
            : base(dataSource, new QcSpike(dataSource))
        {
        }

        protected override void AddColumns(DataTable table, Header header)
        {
            table.Columns.Add(new ReporterDataColumn(SampleReporterDataSource.TableIdColumn));
            table.Columns.Add(new ReporterDataColumn(QcTableDefinitions.ParentColumn));
            table.Columns.Add(new ReporterDataColumn(Strings.QcSpikes));
        }

        protected override void AddRowData(List<object> row, Sample sample)
        {
            row.Insert(0, Strings.QcSpikes);
            row.Insert(0, QcPairSampleTableDefinitions.ParentColumnId);
            row.Insert(0, SampleReporterDataSource.TableId);
        }
    }
}
