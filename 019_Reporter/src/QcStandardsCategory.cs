/*
 * Builds the top-level QC standards category table under the report root and owns a fixed list of
 * per-standard parent builders. NewTable and AddRow create the category table and its single row
 * when they are missing, then delegate to the builder chosen by a zero-based index. When that
 * builder reports a new table, the category adds its own relation and reorders all standard
 * relations. Child add/remove events are forwarded through AddingOrRemovingTable, and removal
 * events trigger cleanup of the category's relation once no standard has relations.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Reporter
{
    public class QcStandardsCategory : TableRelationsBuilder
    {
        /// <summary>
        /// Number of standard slots; indexes passed to NewTable and AddRow must be 0 to 49, or the
        /// list indexer throws.
        /// </summary>
        private const int QcStandardsListSize = 50;

        public List<QcStdxParentTableRelationsBuilder> QcStandardxParentTableList { get; private set; }

        public event AddingOrRemovingTableDelegate AddingOrRemovingTable;

        public QcStandardsCategory(SampleReporterDataSource qcDataSource) : base(qcDataSource)
        {
            QcStandardxParentTableList = new List<QcStdxParentTableRelationsBuilder>();
            for (var i = 0; i < QcStandardsListSize; i++)
            {
                // Builders are numbered from 1 so table names and captions read 1 to 50. Their
                // removal event subtracts 1 again to give back this list index.
                var qcStdParent = new QcStdxParentTableRelationsBuilder(qcDataSource, i + 1); 
                qcStdParent.QcStdxTableRelationsBuilder.AddingOrRemovingTable += QcStdxParentTableRelationsBuilderAddingOrRemovingTable;
                qcStdParent.RemovedTable += QcStdxParentTableRelationsBuilderRemovedTable;
                QcStandardxParentTableList.Add(qcStdParent);
            }
        }

        /// <summary>
        /// Receives a zero-based list index, already converted from the builder's one-based number.
        /// It acts only once that standard's detail builder has no relations left. It then has the
        /// parent builder update its first table using the row-index column, and discards the
        /// returned header-colour flag. If no standard has any relation left, it removes this
        /// category's first relation from the data source, so this category must still hold at
        /// least one relation or First throws.
        /// </summary>
        private void QcStdxParentTableRelationsBuilderRemovedTable(int qcStdIndex)
        {
            if(QcStandardxParentTableList[qcStdIndex].QcStdxTableRelationsBuilder.DataRelations.Count == 0)
            {
                bool updateHeaderColor;
                QcStandardxParentTableList[qcStdIndex].IndexOfRowRemovedFromFirstTable(out updateHeaderColor, QcTableDefinitions.RowIndexNumberColumn);
                if (QcStandardxParentTableList.Any(qcStdxParentTableRelationsBuilder => qcStdxParentTableRelationsBuilder.DataRelations.Count != 0) == false)
                {
                    DataSource.Relations.Remove(DataRelations.First());
                }
            }
        }

        private void QcStdxParentTableRelationsBuilderAddingOrRemovingTable()
        {
            if (AddingOrRemovingTable != null) AddingOrRemovingTable();
        }

        /// <summary>
        /// The category table carries no per-analyte data, so row deletion never asks for a header
        /// colour update.
        /// </summary>
        public override void UpdateHeaderAndQcFailureListBeforeRowDeleted(int rowIndexNumberRemoved, out bool updateHeaderColor)
        {
            updateHeaderColor = false;
        }

        public bool NewTable(int qcStandardIndex,Header header)
        {
            // The category table is created once, on the first standard that needs a table.
            if (!DataSource.Tables.Contains(TableName)) base.NewTable(header);

            // Relation add and reorder happen only when the chosen standard actually created a new
            // table.
            if (QcStandardxParentTableList[qcStandardIndex].NewTable(header))
            {
                AddRelation();
                SortDataRelations();
                return true;
            }
            return false;
        }
       
        public void AddRow(int qcStandardIndex, Sample sample)
        {
            // The category table keeps a single row, added only while it is empty. If the table
            // does not exist yet, no category row is added, but the call is still delegated.
            if (DataSource.Tables.Contains(TableName) && DataSource.Tables[TableName].Rows.Count == 0) 
                    base.AddRow(sample);
            QcStandardxParentTableList[qcStandardIndex].AddRow(sample);
        }

        protected override void AddColumns(DataTable table, Header header)
        {
            table.Columns.Add(new ReporterDataColumn(SampleReporterDataSource.TableIdColumn));
            table.Columns.Add(new ReporterDataColumn(QcStdsTableDefinitions.QcStdxColumn));
            table.Columns.Add(new ReporterDataColumn(Strings.QcStandards));
        }

        /// <summary>
        /// Values are inserted at position 0 in reverse, giving TableId, QC-standard id and caption
        /// in the same order as the columns from AddColumns.
        /// </summary>
        protected override void AddRowData(System.Collections.Generic.List<object> row, Sample sample)
        {
            row.Insert(0, Strings.QcStandards);
            row.Insert(0, QcStdsTableDefinitions.QcStdxColumnId);
            row.Insert(0, SampleReporterDataSource.TableId);
        }

        /// <summary>
        /// The runtime type's full name is used as the table name, which ReporterBandHelper
        /// recognises by prefix.
        /// </summary>
        public override string TableName { get { return GetType().ToString(); } }
        protected override string DataRelationColumnName { get { return SampleReporterDataSource.TableIdColumn; } }
        protected override string ParentTableName { get { return SampleReporterDataSource.Root; } }

        /// <summary>
        /// Takes the first relation of every standard that has one, in list order. It removes those
        /// already registered and re-adds them all, so the data-source relations follow standard
        /// number rather than creation order. For example, if standard 3 gained a table before
        /// standard 1, the order afterwards is 1 then 3.
        /// </summary>
        public void SortDataRelations()
        {
            var dataRelationList = QcStandardxParentTableList.Where(parent => parent.DataRelations.Count != 0).Select(parent => parent.DataRelations.First()).ToList();
            foreach (var dataRelation in dataRelationList.Where(dataRelation=> DataSource.Relations.Contains(dataRelation.RelationName)))
            {
                DataSource.Relations.Remove(dataRelation);
            }
            DataSource.Relations.AddRange(dataRelationList.ToArray());
        }

        public void SortHeader(SortOrder sortOrder)
        {
            foreach (var qcStdxParentTableRelationsBuilder in QcStandardxParentTableList)
            {
                qcStdxParentTableRelationsBuilder.SortHeader(sortOrder);
            }
        }
    }
}
