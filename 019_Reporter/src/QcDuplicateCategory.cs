/*
 * Category heading table for duplicate QC. It wires a new QcDuplicate child and writes a single
 * row holding the table id, the pair-sample parent id and the duplicates heading.
 */
using System.Collections.Generic;
using System.Data;

namespace Reporter
{
    public class QcDuplicateCategory : QcCategory
    {
        public QcDuplicateCategory(SampleReporterDataSource dataSource) : base(dataSource, new QcDuplicate(dataSource))
        {
        }

        protected override void AddColumns(DataTable table, Header header)
        {
            table.Columns.Add(new ReporterDataColumn(SampleReporterDataSource.TableIdColumn));
            table.Columns.Add(new ReporterDataColumn(QcTableDefinitions.ParentColumn));
            table.Columns.Add(new ReporterDataColumn(Strings.QcDuplicates));
        }

        /// <summary>
        /// The reverse inserts at 0 leave the values in the order AddColumns declares: table id,
        /// parent id, heading.
        /// </summary>
        protected override void AddRowData(List<object> row, Sample sample)
        {
            row.Insert(0, Strings.QcDuplicates);
            row.Insert(0, QcPairSampleTableDefinitions.ParentColumnId);
            row.Insert(0, SampleReporterDataSource.TableId);
        }
    }
}
