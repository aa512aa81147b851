/*
 * A header-bearing table builder that passes each operation on to a list of child builders, so one
 * parent table and its dependent child tables are created, filled, linked and removed together.
 * NewTable reaches the children only when the base call succeeds. Rows and first-row removals go
 * only to enabled children, while NewTable, relations and deletion reach every child. When the
 * first parent row is removed, the matching leading row of each enabled child is dropped first,
 * and then the base removes the parent row.
 */
using System.Collections.Generic;
using System.Data;

namespace Reporter
{
    public abstract class MultiTableRelationsBuilder : TableRelationsBuilderWithHeader
    {
        /// <summary>
        /// Starts empty; subclasses may replace the whole list, as QcBlanksStdsSample does.
        /// </summary>
        public List<TableRelationsBuilderWithoutHeader> ChildrenTables { get; protected set; }

        protected MultiTableRelationsBuilder(SampleReporterDataSource dataSource)
            : base(dataSource)
        {
            ChildrenTables = new List<TableRelationsBuilderWithoutHeader>();
        }
        
        /// <summary>
        /// A false result from the base stops here, so children get no table. Every child gets
        /// NewTable whether enabled or not, and the children's own results are ignored.
        /// </summary>
        public override bool NewTable(Header header)
        {
            if (!base.NewTable(header))
            {
                return false;
            }

            foreach (var childTable in ChildrenTables)
            {
                childTable.NewTable(header);
            }

            return true;
        }

        public override void AddRow(Sample sample)
        {
            base.AddRow(sample);
            foreach (var childTable in ChildrenTables)
            {
                if (childTable.Enabled)
                {
                    childTable.AddRow(sample);
                }
            }
        }

        public override void AddRelation()
        {
            base.AddRelation();
            foreach (var childTable in ChildrenTables)
            {
                childTable.AddRelation();
            }
        }

        /// <summary>
        /// A child row is deleted only when it sits first and its row-index column equals the
        /// removed index, so children must keep rows in the same order as the parent. Each enabled
        /// child needs at least one entry in DataRelations here.
        /// </summary>
        protected override void RemoveFirstRow(DataTable currentTable, int rowIndexNumberRemoved)
        {
            foreach (var childTable in ChildrenTables)
            {
                if (childTable.Enabled)
                {
                    childTable.RemoveFailedQcIndexEntry(rowIndexNumberRemoved);
                    if (childTable.DataRelations[0].ChildTable.Rows.Count > 0)
                    {
                        int currentRowIndex = (int)childTable.DataRelations[0].ChildTable.Rows[0][SampleTableDefinitions.RsdRowIndexNumberColumn];
                        if (currentRowIndex == rowIndexNumberRemoved)
                        {
                            childTable.DataRelations[0].ChildTable.Rows[0].Delete();
                        }
                    }    
                }  
            }
            // The parent row is removed last, after the children have dropped the rows that point
            // at it.
            base.RemoveFirstRow(currentTable, rowIndexNumberRemoved);
        }

        protected override void DeleteTables(bool dataSourceContainsRelations, DataTable currentTable)
        {
            DeleteChildTablesAndRelations(dataSourceContainsRelations);            
            DeleteCurrentTable(dataSourceContainsRelations, currentTable);
        }

        /// <summary>
        /// For each child, constraints are cleared and the relation removed before the table
        /// itself, since a DataSet will not drop a table still bound by a relation. Removing entry
        /// 0 afterwards means each call uses up the child's first relation.
        /// </summary>
        private void DeleteChildTablesAndRelations(bool dataSourceContainsRelations)
        {
            foreach (var childTable in ChildrenTables)
            {
                childTable.DataRelations[0].ChildTable.Constraints.Clear();
                if (dataSourceContainsRelations)
                {
                    DataSource.Relations.Remove(childTable.DataRelations[0]);
                }
                
                DataSource.Tables.Remove(childTable.DataRelations[0].ChildTable);
                childTable.DataRelations.RemoveAt(0);
            }
        }
    }
}
