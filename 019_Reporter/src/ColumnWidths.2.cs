/*
 * Sets the starting width of each grid column in the sample reporter and keeps the current widths
 * for each of four table types. SampleColumnWidths stores one width list per table type. The
 * settable Type property picks which list GetWidth, SetWidth and Initialize use. Initialize
 * appends at most one entry per call, so indexes must be initialized in ascending order from the
 * list's current count before they are read or set. ClearColumnWidths empties every list, so the
 * next round of Initialize calls starts again from index zero.
 */
using System;
using System.Collections.Generic;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Reporter.Properties;

namespace Reporter
{
    public class ColumnWidths
    {
        public const int SampleIdColumnWidth = 150;
        public const int DefaultColumnWidth = 75;

        /// <summary>
        /// GetInitialWidth uses the row index and sample type widths when a column index matches
        /// those positions.
        /// </summary>
        public const int RowIndexNumberColumnWidth = 40;
        public const int SampleTypeColumnWidth = 20;
        public const int AcquisitionDateTimeColumnWidth = 150;
        public const int SignedByColumnWidth = 150;
        public const int ReviewedByColumnWidth = 150;
        public const int ApprovalStatusColumnWidth = 150;
    }

    public class SampleColumnWidths
    {
        /// <summary>
        /// These fields hold column positions, not widths; GetInitialWidth compares an index
        /// against them.
        /// </summary>
        private readonly int _rowIndexNumberColumn;
        private readonly int _acquisitionTimeColumn;
        private readonly int _sampleIdColumn;
        private readonly int _sampleTypeColumn;
        private readonly int _signedByColumn;
        private readonly int _reviewedByColumn;
        private readonly int _approvalStatusColumn;

        /// <summary>
        /// The getter is private, so callers can switch the active table type but cannot read it
        /// back.
        /// </summary>
        public SampleReporterTableType Type
        {
            private get;
            set;
        }

        /// <summary>
        /// Each table type has its own list, indexed by column. Using a Type that is not one of
        /// these four keys throws KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<SampleReporterTableType, List<int>> _columnWidths = new Dictionary
            <SampleReporterTableType, List<int>>
        {
            {SampleReporterTableType.Intensities, new List<int>()},
            {SampleReporterTableType.NetIntensities, new List<int>()},
            {SampleReporterTableType.Concentrations, new List<int>()},
            {SampleReporterTableType.UnfactoredConcentrations, new List<int>()},
        };

        public SampleColumnWidths(SampleReporterTableType type, int sampleIdColumn, int sampleTypeColumn,
            int acquisitionTimeColumn, int rowIndexNumberColumn, int signedByColumn = 5, int reviewedByColumn = 6, int approvalStatusColumn = 7)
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

        /// <summary>
        /// Throws ArgumentOutOfRangeException if Initialize has not yet added an entry for this
        /// column under the current Type.
        /// </summary>
        public int GetWidth(int column)
        {
            return _columnWidths[Type][column];
        }

        public void SetWidth(int column, int width)
        {
            _columnWidths[Type][column] = width;
        }


        /// <summary>
        /// Clears the lists of all table types, not just the current one.
        /// </summary>
        public void ClearColumnWidths()
        {
            foreach (var type in _columnWidths)
            {
                type.Value.Clear();
            }
        }

        /// <summary>
        /// When index equals the list count, the new width lands at that index. A larger index
        /// still appends only one entry, at position Count.
        /// </summary>
        public void Initialize(int index)
        {
            if (index >= _columnWidths[Type].Count)
            {
                _columnWidths[Type].Add(GetInitialWidth(index));
            }
        }

        private int GetInitialWidth(int index)
        {
            int width = ColumnWidths.DefaultColumnWidth;
            // The doubled-width group is checked first, so a shared index gets the doubled width.
            // For example, 75 * 2 = 150, which matches the sample ID constant.
            if (_sampleIdColumn == index || _acquisitionTimeColumn == index || _signedByColumn == index || _reviewedByColumn == index || _approvalStatusColumn == index)
            {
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
