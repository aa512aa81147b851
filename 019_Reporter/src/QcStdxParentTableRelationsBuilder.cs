/*
 * Builds the middle level for one numbered QC standard: a one-row table under the QC standards
 * category table that is parent to that standard's detail tables. NewTable and AddRow create this
 * table and its row when they are missing, then delegate to the owned detail builder. Removal
 * events from the detail builder are relayed with the standard's number converted to a zero-based
 * list index.
 */
using System;
using System.Data;

namespace Reporter
{
    public class QcStdxParentTableRelationsBuilder : TableRelationsBuilder
    {
        /// <summary>
        /// One-based standard number; it is used in the table name and caption, and reduced by 1
        /// when reporting removals.
        /// </summary>
        private readonly int _qcStandardIndex;

        public QcStdxTableRelationsBuilder QcStdxTableRelationsBuilder { get; private set; }

        public QcStdxParentTableRelationsBuilder(SampleReporterDataSource dataSource, int qcStandardIndex)
            : base(dataSource)
        {
            _qcStandardIndex = qcStandardIndex;
            QcStdxTableRelationsBuilder = new QcStdxTableRelationsBuilder(dataSource, qcStandardIndex);
            QcStdxTableRelationsBuilder.RemovedTable += QcStdxTableRelationsBuilderRemovedTable;
        }

        private void QcStdxTableRelationsBuilderRemovedTable()
        {
            // Subtracts 1 because the category's handler indexes its zero-based builder list.
            if (RemovedTable != null) RemovedTable(_qcStandardIndex - 1);
        }

        public event RemovedTableDelegate RemovedTable;

        public override bool NewTable(Header header)
        {
            if (!DataSource.Tables.Contains(TableName)) base.NewTable(header); 

            // The detail builder's relation is added before this level's own relation, and only
            // when the detail builder created a new table.
            if (QcStdxTableRelationsBuilder.NewTable(header))
            {
                QcStdxTableRelationsBuilder.AddRelation();
                AddRelation();
                return true;
            }
            return false;
        }

        public override void AddRow(Sample sample)
        {
            // This table keeps one row; it is added only when the table exists and is still empty.
            if (DataSource.Tables.Contains(TableName) && DataSource.Tables[TableName].Rows.Count < 1)
                base.AddRow(sample);
            QcStdxTableRelationsBuilder.AddRow(sample);
        }

        protected override void AddColumns(DataTable table, Header header)
        {
            table.Columns.Add(new ReporterDataColumn(QcStdsTableDefinitions.QcStdxColumn));
            table.Columns.Add(new ReporterDataColumn(QcTableDefinitions.ParentColumn));
            table.Columns.Add(new ReporterDataColumn(Strings.QcStd + _qcStandardIndex));
        }

        protected override string DataRelationColumnName { get { return QcStdsTableDefinitions.QcStdxColumn; } }

        protected override string ParentTableName { get { return typeof(QcStandardsCategory).ToString(); } }

        /// <summary>
        /// Reverse inserts at position 0 give the order standard id, parent id, caption, matching
        /// the columns added in AddColumns.
        /// </summary>
        protected override void AddRowData(System.Collections.Generic.List<object> row, Sample sample)
        {
            row.Insert(0, Strings.QcStd + _qcStandardIndex);
            row.Insert(0, QcStdsTableDefinitions.QcStdxParentColumnId);
            row.Insert(0, QcStdsTableDefinitions.QcStdxColumnId);
        }

        public override string TableName { get { return BuildQcStdTableName(GetType(), _qcStandardIndex); } }

        /// <summary>
        /// Replaces every lowercase "x" in the type's full name with the number. For standard 3,
        /// "Reporter.QcStdxParentTableRelationsBuilder" becomes
        /// "Reporter.QcStd3ParentTableRelationsBuilder", which ReporterBandHelper recognises by its
        /// "Parent" text.
        /// </summary>
        public static string BuildQcStdTableName(Type type, int qcStandardIndex)
        {
            return type.ToString().Replace("x", qcStandardIndex.ToString());
        }

        public void SortHeader(SortOrder sortOrder)
        {
            QcStdxTableRelationsBuilder.SortHeader(sortOrder);
        }

        public delegate void RemovedTableDelegate(int qcStdIndex);
    }
}
