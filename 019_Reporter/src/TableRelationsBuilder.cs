/*
 * Builds child DataTables in a shared data source, links each one to a parent table through a
 * DataRelation on a column of the same name, and tracks which analyte columns failed QC for each
 * sample row index. NewTable records a relation for each table the base builder creates, and
 * AddRelation later registers the newest one with DataSource. UpdateAnalyteQcStatus fills the QC
 * bookkeeping, and IndexOfRowRemovedFromFirstTable clears it again as rows are taken from the
 * front of the oldest table. That method deletes a table once it is empty and raises the two
 * events around the deletion. The WithHeader subclass skips creating a table when the incoming
 * header equals the latest one.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Reporter
{
	public abstract class TableRelationsBuilder : TableBuilder
	{
		public delegate void AddingOrRemovingTableDelegate();
		public delegate void RemovedTableDelegate();

		/// <summary>
		/// Raised at the start of every NewTable call, even when the call then returns false, and
		/// again in RemoveTables before a table is deleted.
		/// </summary>
		public event AddingOrRemovingTableDelegate AddingOrRemovingTable;
		public event RemovedTableDelegate RemovedTable;

		/// <summary>
		/// Maps a sample row index to the analyte columns that failed QC in that row; entries are
		/// removed per key as rows go.
		/// </summary>
		public Dictionary<int, List<ReporterDataColumn>> SampleIndexFailedQcColumns;

		protected abstract string DataRelationColumnName { get; }
		protected abstract string ParentTableName { get; }

		/// <summary>
		/// Relations in creation order; removal always works on index 0, the oldest.
		/// </summary>
		private readonly List<DataRelation> _dataRelations;
		public List<DataRelation> DataRelations { get { return _dataRelations; } }

		protected TableRelationsBuilder(SampleReporterDataSource dataSource)
			: base(dataSource)
		{
			_dataRelations = new List<DataRelation>();
			SampleIndexFailedQcColumns = new Dictionary<int, List<ReporterDataColumn>>();
		}

		/// <summary>
		/// Returns false when the header is null or the base call declines; otherwise it queues a
		/// relation, which only reaches DataSource when AddRelation is called.
		/// </summary>
		public override bool NewTable(Header header)
		{

			if (AddingOrRemovingTable != null)
			{
				AddingOrRemovingTable();
			}

			if (header == null || !base.NewTable(header))
			{
				return false;
			}

			// TableName serves as the relation name, which AddRelation and RemoveTables look up in
			// DataSource.Relations.
			DataRelations.Add(new DataRelation(TableName, ParentColumn, ChildColumn));

			return true;
		}

		protected DataColumn ParentColumn
		{
			get
			{
				return DataSource.Tables[ParentTableName].Columns[DataRelationColumnName];
			}
		}

		protected DataColumn ChildColumn
		{
			get
			{
				return DataSource.Tables[CurrentTableId].Columns[DataRelationColumnName];
			}
		}

		/// <summary>
		/// Registers only the newest relation and skips it if that name is already registered; Last
		/// throws if no relation has been created.
		/// </summary>
		public virtual void AddRelation()
		{
			if (!DataSource.Relations.Contains(DataRelations.Last().RelationName))
			{
				DataSource.Relations.Add(DataRelations.Last());
			}
		}

		/// <summary>
		/// Only Failed or FailedCalibration samples are processed. Columns from analyteDataColumn
		/// onward pair with analyte flags from 0, so with analyteDataColumn 5 and eight columns,
		/// flags 0 to 2 are checked.
		/// </summary>
		protected void UpdateAnalyteQcStatus(Sample sample, int analyteDataColumn)
		{
			if (sample.QcData.QcStatus == QcInjectedStatus.Failed || sample.QcData.QcStatus == QcInjectedStatus.FailedCalibration)
			{
				var columnsFailedQc = new List<ReporterDataColumn>();
				var table = DataSource.Tables[CurrentTableId];
				int sampleFailedQcIndex = 0;

				for (var j = analyteDataColumn; j < table.Columns.Count; j++)
				{
					var column = (ReporterDataColumn)table.Columns[j];

					if (HasFailedQc(sample, sampleFailedQcIndex))
					{
						column.QcFailed = true;
						columnsFailedQc.Add(column);
					}

					if (HasRowFailedQc(sample, sampleFailedQcIndex))
					{
						column.SampleIndexFailedQc.Add(sample.SampleRowIndex);
					}

					sampleFailedQcIndex++;
				}

				if (columnsFailedQc.Count != 0)
				{
					// Dictionary.Add throws on an existing key, so a second entry for the same
					// index adds its new columns to the existing list.
					if (!SampleIndexFailedQcColumns.ContainsKey(sample.SampleRowIndex))
					{
						SampleIndexFailedQcColumns.Add(sample.SampleRowIndex, columnsFailedQc);
					}
					else
					{
						var failedColumns = SampleIndexFailedQcColumns[sample.SampleRowIndex];
						// Except drops columns already listed, so a repeated call for the same row
						// adds no duplicates.
						failedColumns.AddRange(columnsFailedQc.Except(failedColumns).ToList());
					}
				}
			}
		}

		protected virtual bool HasRowFailedQc(Sample sample, int j)
		{
			return HasFailedQc(sample, j);
		}

		/// <summary>
		/// A flag counts as failed when its int value is nonzero; HasRowFailedQc reuses this test
		/// unless overridden.
		/// </summary>
		protected virtual bool HasFailedQc(Sample sample, int j)
		{
			return (int)sample.AnalyteFailedQc[j] != 0;
		}

		/// <summary>
		/// Removes row 0 of the oldest child table and returns its rowIndexColumn value, or -1 if
		/// that value isn't an Int32; expects at least one relation and a nonempty first table.
		/// </summary>
		public int IndexOfRowRemovedFromFirstTable(out bool updateHeaderColor, int rowIndexColumn)
		{
			var currentTable = DataRelations[0].ChildTable;
			updateHeaderColor = false;
			var itemArray = new List<object>();
			itemArray.AddRange(currentTable.Rows[0].ItemArray);
			var rowIndexNumberRemoved = -1;
			if (itemArray[rowIndexColumn].GetType().Name.Equals("Int32"))
			{
				rowIndexNumberRemoved = (int)itemArray[rowIndexColumn];
			}
			// Header flags are recomputed only when the row index was read and rows remain after
			// this one; the last row's removal deletes the table instead.
			if (currentTable.Rows.Count > 1 && rowIndexNumberRemoved != -1)
			{
				UpdateHeaderAndQcFailureListBeforeRowDeleted(rowIndexNumberRemoved, out updateHeaderColor);
			}
			RemoveFirstRow(currentTable, rowIndexNumberRemoved);
			if (currentTable.Rows.Count == 0)
			{
				RemoveTables(currentTable);
			}
			return rowIndexNumberRemoved;
		}

		/// <summary>
		/// A column's QcFailed flag is cleared only when its caption appears once among all failing
		/// columns in all rows. If rows 3 and 7 both list a column captioned Cu, removing row 3
		/// finds it twice, so the header stays flagged.
		/// </summary>
		public virtual void UpdateHeaderAndQcFailureListBeforeRowDeleted(int rowIndexNumberToRemove, out bool updateHeaderColor)
		{
			updateHeaderColor = false;
			if (SampleIndexFailedQcColumns.ContainsKey(rowIndexNumberToRemove))
			{
				var allCaptions = GetAllCaptions(SampleIndexFailedQcColumns.Values);
				var failedQcForIndex = SampleIndexFailedQcColumns[rowIndexNumberToRemove];
				
				foreach (var reporterDataColumn in failedQcForIndex)
				{
					var columnCaption = reporterDataColumn.Caption;
					var firstOccurrenceOfCaption = allCaptions.IndexOf(columnCaption);
					var lastOccurrenceOfCaption = allCaptions.LastIndexOf(columnCaption);

					if (firstOccurrenceOfCaption == lastOccurrenceOfCaption)
					{
						reporterDataColumn.QcFailed = false;
						updateHeaderColor = true;
					}
					// The row index leaves the column's list even when the header flag stays set.
					if (reporterDataColumn.SampleIndexFailedQc.Contains(rowIndexNumberToRemove))
					{
						reporterDataColumn.SampleIndexFailedQc.Remove(rowIndexNumberToRemove);
					}
				}
				SampleIndexFailedQcColumns.Remove(rowIndexNumberToRemove);
			}
		}

		private List<string> GetAllCaptions(Dictionary<int, List<ReporterDataColumn>>.ValueCollection values)
		{
			var allCaptionsWithQcFailure = new List<string>();
			foreach (var columns in values)
			{
				foreach (var c in columns)
				{
					allCaptionsWithQcFailure.Add(c.Caption);
				}
			}
			return allCaptionsWithQcFailure;
		}

		/// <summary>
		/// SampleRowIndex is used here as a position in Rows; AcceptChanges then marks the edited
		/// row unchanged.
		/// </summary>
		public void UpdateESigColumns(Sample sample, int tableIndex)
		{
			var dataTable = DataRelations[tableIndex].ChildTable;
			dataTable.Rows[sample.SampleRowIndex][SampleTableDefinitions.ReviewedByColumn] = sample.ReviewedBy;
			dataTable.Rows[sample.SampleRowIndex][SampleTableDefinitions.ApprovalStatusColumn] = sample.ApprovalStatus;
			dataTable.Rows[sample.SampleRowIndex].AcceptChanges();
		}

		protected virtual void RemoveFirstRow(DataTable currentTable, int rowIndexNumberRemoved)
		{
			RemoveFailedQcIndexEntry(rowIndexNumberRemoved);
			currentTable.Rows.RemoveAt(0);
		}

		private void RemoveTables(DataTable currentTable)
		{
			if (AddingOrRemovingTable != null)
			{
				AddingOrRemovingTable();
			}
			// DataRelationCollection.Remove throws for a relation it doesn't hold, so the relation
			// is removed from DataSource only when every tracked relation is registered there.
			var dataSourceContainsRelations = DataRelations.All(s => DataSource.Relations.Contains(s.RelationName));
			DeleteTables(dataSourceContainsRelations, currentTable);
			if (RemovedTable != null)
			{
				RemovedTable();
			}
		}

		/// <summary>
		/// The child's constraints are cleared and its relation removed before the table, because a
		/// DataSet won't remove a table that is still in a relation.
		/// </summary>
		protected void DeleteCurrentTable(bool dataSourceContainsRelations, DataTable currentTable)
		{
			currentTable.Constraints.Clear();
			if (dataSourceContainsRelations)
			{
				DataSource.Relations.Remove(DataRelations[0]);
			}
			DataSource.Tables.Remove(currentTable);
			DataRelations.RemoveAt(0);
		}

		protected virtual void DeleteTables(bool dataSourceContainsRelations, DataTable currentTable)
		{
			DeleteCurrentTable(dataSourceContainsRelations, currentTable);
		}

		public void RemoveFailedQcIndexEntry(int rowIndexNumberRemoved)
		{
			if (SampleIndexFailedQcColumns.ContainsKey(rowIndexNumberRemoved))
			{
				SampleIndexFailedQcColumns.Remove(rowIndexNumberRemoved);
			}
		}
	}

	public abstract class TableRelationsBuilderWithHeader : TableRelationsBuilder
	{
		/// <summary>
		/// Starts as a header with empty QcData, so the first real header is compared against that.
		/// </summary>
		protected Header LatestHeader { get; set; }

		protected TableRelationsBuilderWithHeader(SampleReporterDataSource dataSource)
			: base(dataSource)
		{
			LatestHeader = new Header(new QcData());
		}

		/// <summary>
		/// An equal header returns false without calling base, so no table, relation or event.
		/// Otherwise it returns true even if base.NewTable declined.
		/// </summary>
		public override bool NewTable(Header header)
		{
			if (HeadersEqual(LatestHeader, header))
			{
				return false;
			}

			LatestHeader = header;

			base.NewTable(header);

			return true;
		}

		/// <summary>
		/// Sorts LatestHeader.HeaderData in place; a value without a case leaves the order
		/// unchanged.
		/// </summary>
		public void SortHeader(SortOrder sortOrder)
		{
			switch(sortOrder)
			{
				case SortOrder.AnalyteAscending:
					LatestHeader.HeaderData.Sort(new ByAnalyteComparer());
					break;

				case SortOrder.MassAscending:
					LatestHeader.HeaderData.Sort(new ByMassComparer());
					break;

				case SortOrder.Mode:
					LatestHeader.HeaderData.Sort(new ByModeComparer());
					break;

				case SortOrder.AsDefinedInMethod:
					LatestHeader.HeaderData.Sort(new ByAsDefinedInMethodComparer());
					break;
			}
		}

		protected abstract string Caption(HeaderData headerData);
		protected abstract bool HeadersEqual(Header latestHeader, Header header);
		protected abstract List<double> ListRowData(Sample sample);

		protected virtual void AddAnalyteColumns(DataTable table, Header header)
		{
			foreach (var headerData in header.HeaderData)
			{
				table.Columns.Add(new ReporterDataColumn(GenerateUniqueCaption(table, Caption(headerData)), headerData) { DataType = typeof(double) });
			}
		}

		/// <summary>
		/// If Cu is taken, tries Cu with suffix 1 between the unit separators, then 2, until no
		/// column name matches; each try builds on the original caption.
		/// </summary>
		protected static string GenerateUniqueCaption(DataTable table, string caption)
		{
			var i = 1;
			var orgCaption = caption;
			while (table.Columns.Contains(caption))
			{
				caption = orgCaption + CommonTableDefinitions.UnitSeparatorLeft + i++ + CommonTableDefinitions.UnitSeparatorRight;
			}
			return caption;
		}

		public override string TableName
		{
			// Runtime type name followed by the table count, so each new table gets a distinct
			// name.
			get { return GetType() + TableCount.ToString(); }
		}
	}
}
