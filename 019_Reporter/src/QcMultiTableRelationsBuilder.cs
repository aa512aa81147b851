/*
 * Base for QC table builders that keeps a row counter next to the inherited table count. After the
 * base deletes tables, if no data relations remain, the header, table count and row counter return
 * to their starting values.
 */
using System.Data;

namespace Reporter
{
    public abstract class QcMultiTableRelationsBuilder : MultiTableRelationsBuilder
    {
        protected int RowCount;

        protected QcMultiTableRelationsBuilder(SampleReporterDataSource dataSource)
            : base(dataSource)
        {
            RowCount = 1;
        }

        protected override void DeleteTables(bool dataSourceContainsRelations, DataTable currentTable)
        {
            base.DeleteTables(dataSourceContainsRelations, currentTable);

            if (DataRelations.Count == 0)
            {
                LatestHeader = new Header(new QcData());
                TableCount = 0;
                RowCount = 1;
            }
        }
    }
}
