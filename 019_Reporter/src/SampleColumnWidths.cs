/*
 * Keeps one list of column widths for each of four table types and chooses the list through Type.
 * Initialize must run for each column index, in increasing order, before GetWidth or SetWidth use
 * that index, because it only appends. The ID, acquisition time and sign-off columns start at
 * double the default width. The row number and sample type columns start at their fixed narrow
 * widths, and every other column starts at the default.
 */
using System.Collections.Generic;

namespace Reporter
{
	public class SampleColumnWidths
	{
		private readonly int _rowIndexNumberColumn;
		private readonly int _acquisitionTimeColumn;
		private readonly int _sampleIdColumn;
		private readonly int _sampleTypeColumn;
		private readonly int _signedByColumn;
		private readonly int _reviewedByColumn;
		private readonly int _approvalStatusColumn;
		/// <summary>
		/// Setting Type switches the list that later calls read and write; a type missing from the
		/// dictionary throws KeyNotFoundException.
		/// </summary>
		public SampleReporterTableType Type { private get; set; }

		private readonly Dictionary<SampleReporterTableType, List<int>> _columnWidths = new Dictionary<SampleReporterTableType, List<int>>
		{
			{SampleReporterTableType.Intensities, new List<int>()},
			{SampleReporterTableType.NetIntensities, new List<int>()},
			{SampleReporterTableType.Concentrations, new List<int>()},
			{SampleReporterTableType.UnfactoredConcentrations, new List<int>()}
		};

		public SampleColumnWidths(SampleReporterTableType type,  int sampleIdColumn, int sampleTypeColumn, int acquisitionTimeColumn, int rowIndexNumberColumn,
								  int signedByColumn = 5, int reviewedByColumn = 6, int approvalStatusColumn = 7)
		{
			Type = type;
			_sampleIdColumn = sampleIdColumn;
			_acquisitionTimeColumn = acquisitionTimeColumn;
			_rowIndexNumberColumn = rowIndexNumberColumn;
			_sampleTypeColumn = sampleTypeColumn;
			_signedByColumn = signedByColumn;
			_reviewedByColumn = reviewedByColumn;
			_approvalStatusColumn = approvalStatusColumn;
		}

		public int GetWidth(int column)
		{
			return _columnWidths[Type][column];
		}

		public void SetWidth(int column, int width)
		{
			_columnWidths[Type][column] = width;
		}

		public void ClearColumnWidths()
		{
			foreach (var item in _columnWidths)
			{
				item.Value.Clear();
			}
		}

		public void Initialize(int index)
		{
			// Skips indexes already present; otherwise it appends at position Count, so calls must
			// follow index order.
			if (index < _columnWidths[Type].Count) return;
			_columnWidths[Type].Add(GetInitialWidth(index));
		}

		private int GetInitialWidth(int index)
		{
			var width = ColumnWidths.DefaultColumnWidth;
			if (_sampleIdColumn == index
				||_acquisitionTimeColumn == index
				||_signedByColumn == index
				||_reviewedByColumn == index
				||_approvalStatusColumn == index)
			{
				// Doubling the default 75 gives 150, the same as the sample ID width.
				width *= 2;
			}
			else if (_rowIndexNumberColumn == index)
			{
				width = ColumnWidths.RowIndexNumberColumnWidth;
			}
			else if (_sampleTypeColumn == index)
			{
				width = ColumnWidths.SampleTypeColumnWidth;
			}
			return width;
		}
	}
}
