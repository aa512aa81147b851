/*
 * Base for a QC category: a small parent table under the data source root that holds one heading
 * row, paired with a child QC table given at construction. NewTable builds the category table only
 * if it is absent, then asks the child for its table and links both only when the child accepts
 * the header. Rows reach the category table only while it is empty, so it keeps a single heading
 * row, and every row reaches the child. The child's events are forwarded, or used to remove the
 * category's first relation once the child has no relations left.
 */
using System.Linq;

namespace Reporter
{
    public abstract class QcCategory : TableRelationsBuilder
    {
        public ICategoryChildTable QcTable { get; protected set; }

        /// <summary>
        /// Hides the base event of the same name, so only handlers attached through a
        /// QcCategory-typed reference receive the forwarded child notification.
        /// </summary>
        public new event AddingOrRemovingTableDelegate AddingOrRemovingTable;

        protected QcCategory(SampleReporterDataSource dataSource)
            : base(dataSource)
        {
        }

        /// <summary>
        /// NewTable and AddRow need QcTable set by this constructor; only SortHeader allows it to
        /// be null.
        /// </summary>
        protected QcCategory(SampleReporterDataSource dataSource, ICategoryChildTable categoryChildTable)
            : base(dataSource)
        {
            QcTable = categoryChildTable;
            QcTable.RemovedTable += QcRemovedTable;
            QcTable.AddingOrRemovingTable += QcTableOnAddingOrRemovingTable;
        }

        private void QcTableOnAddingOrRemovingTable()
        {
            if (AddingOrRemovingTable != null)
            {
                AddingOrRemovingTable();
            }
        }

        protected void QcRemovedTable()
        {
            if (QcTable.DataRelations.Count == 0)
            {
                DataSource.Relations.Remove(DataRelations.First());
            }
        }

        public override bool NewTable(Header header)
        {
            if (!DataSource.Tables.Contains(TableName))
            {
                base.NewTable(header);
            }

            // The child's relation is added before the category's own.
            if (QcTable.NewTable(header))
            {
                QcTable.AddRelation();
                AddRelation();
                return true;
            }

            return false;
        }

        public override void AddRow(Sample sample)
        {
            if (DataSource.Tables.Contains(TableName))
            {
                if (DataSource.Tables[TableName].Rows.Count < 1)
                {
                    base.AddRow(sample);
                }
            }
            QcTable.AddRow(sample);
        }

        protected override string DataRelationColumnName { get { return SampleReporterDataSource.TableIdColumn; } }

        protected override string ParentTableName { get { return SampleReporterDataSource.Root; } }

        public void SortHeader(SortOrder sortOrder)
        {
            if (QcTable != null)
            {
                QcTable.SortHeader(sortOrder);
            }
        }

        public override string TableName { get { return GetType().ToString(); } }
    }
}
