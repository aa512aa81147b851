/*
 * Base for child builders whose tables hang off another builder's table. The parent's current
 * TableName serves as ParentTableName and is also appended to this table's name, so children of
 * different parent tables get different names. Analyte columns are named with random GUIDs instead
 * of captions.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Reporter
{
	public abstract class TableRelationsBuilderWithoutHeader : TableRelationsBuilder
	{
		private readonly TableBuilder _parentTable;

		protected TableRelationsBuilderWithoutHeader(SampleReporterDataSource dataSource, TableBuilder parentTable)
			: base(dataSource)
		{
			_parentTable = parentTable;
			Enabled = true;
		}

		public bool Enabled { get; set; }

		protected virtual void AddAnalyteColumns(DataTable table, Header header)
		{
			foreach (var headerData in header.HeaderData)
			{
				table.Columns.Add(new ReporterDataColumn(Guid.NewGuid().ToString(), headerData) { DataType = typeof(double) });
			}
		}

		protected override string ParentTableName { get { return _parentTable.TableName;} }
		public override string TableName { get { return GetType()+TableCount.ToString() +ParentTableName; } }
		protected abstract List<double> ListRowData(Sample sample);
	}
}
