/*
 * Keeps the widths of a QC grid's leading columns in one list, indexed as if every optional column
 * were shown, and translates the grid's visible column positions into that list. Every lookup
 * reads the current display flags, so hiding or showing a column changes the mapping at once
 * without rebuilding the list. Extra widths can be appended after the seven defaults, and
 * ClearColumnWidths drops them by rebuilding the defaults.
 */
using System.Collections.Generic;

namespace Reporter
{
    public class QcColumnWidths
    {
        private readonly ReporterPersistenceType _reporterPersistenceType;
        private const int FirstVisibleIndex = 0;
        private List<int> VisibleColumnWidths { get; set; }
        /// <summary>
        /// These are the positions of the optional columns in the full list. AdjustVisibleIndex
        /// checks them in ascending order and depends on that order.
        /// </summary>
        public const int ReprocessColumnIndex = 2;
        public const int AcquisitionDataTimeColumnIndex = 3;
        public const int SignedByColumnIndex = 4;
        public const int ReviewedByColumnIndex = 5;
        public const int ApprovalStatusColumnIndex = 6;

        public QcColumnWidths(ReporterPersistenceType reporterPersistenceType)
        {
            _reporterPersistenceType = reporterPersistenceType;
            CreateColumnWidths();
        }

        private void CreateColumnWidths()
        {
            // The order here must match the index constants: row index 0, sample id 1, sample type
            // 2, acquisition 3, signed 4, reviewed 5, approval 6.
            VisibleColumnWidths = new List<int>
                                {
                                    ColumnWidths.RowIndexNumberColumnWidth,
                                    ColumnWidths.SampleIdColumnWidth,
                                    ColumnWidths.SampleTypeColumnWidth,
                                    ColumnWidths.AcquisitionDateTimeColumnWidth,
                                    ColumnWidths.SignedByColumnWidth,
                                    ColumnWidths.ReviewedByColumnWidth,
                                    ColumnWidths.ApprovalStatusColumnWidth
                                };
        }

        /// <summary>
        /// Reads the list by its own position with no visibility mapping; a position past the end
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        public int GetUnadjustedWidth(int literalIndex)
        {
            return VisibleColumnWidths[literalIndex];
        }

        /// <summary>
        /// For example, with only the acquisition column hidden, visible 3 maps to 4 and returns
        /// the signed-by width.
        /// </summary>
        public int GetWidth(int visibleIndex)
        {
            int adjustedIndex = AdjustVisibleIndex(visibleIndex, _reporterPersistenceType.DisplayReprocessedColumn, _reporterPersistenceType.DisplayAcquisitionDateTime, _reporterPersistenceType.DisplaySignedBy, _reporterPersistenceType.DisplayReviewedBy, _reporterPersistenceType.DisplayApprovedBy);
            return VisibleColumnWidths[adjustedIndex];
        }

        /// <summary>
        /// Maps a visible column index onto the stored list. Each hidden optional column skips one
        /// position. For example, with reprocess hidden and every other optional column hidden,
        /// visible 3 maps to 8.
        /// </summary>
        private static int AdjustVisibleIndex(int visibleIndex, bool displayReprocessedColumn, bool displayAcquisitionDateTime, bool displaySignedBy = false, bool displayReviewedBy = false, bool displayApprovalStatus =  false)
        {
            int index = visibleIndex;
            int[] optionalColumns = { ReprocessColumnIndex, AcquisitionDataTimeColumnIndex, SignedByColumnIndex, ReviewedByColumnIndex, ApprovalStatusColumnIndex };
            bool[] shown = { displayReprocessedColumn, displayAcquisitionDateTime, displaySignedBy, displayReviewedBy, displayApprovalStatus };
            // The index grows as hidden columns are passed, so one shift can carry it past a later
            // optional column too. Visible 0 and 1 never shift, since no optional column lies
            // below 2.
            for (int i = 0; i < optionalColumns.Length; i++)
            {
                if (!shown[i] && index >= optionalColumns[i])
                {
                    index++;
                }
            }

            return index;
        }

        public void SetWidth(int visibleIndex, int width)
        {
            if (visibleIndex == FirstVisibleIndex)
            {
                // don't allow this one to change, it must stay fixed
                return;
            }
            int adjustedIndex = AdjustVisibleIndex(visibleIndex, _reporterPersistenceType.DisplayReprocessedColumn, _reporterPersistenceType.DisplayAcquisitionDateTime, _reporterPersistenceType.DisplaySignedBy, _reporterPersistenceType.DisplayReviewedBy, _reporterPersistenceType.DisplayApprovedBy);
            VisibleColumnWidths[adjustedIndex] = width;
        }

        /// <summary>
        /// Appended widths sit after position 6 and go through the same mapping; with reprocess and
        /// acquisition hidden, visible 5 reads position 7.
        /// </summary>
        public void AddWidth(int width)
        {
            VisibleColumnWidths.Add(width);
        }

        public void ClearColumnWidths()
        {
            CreateColumnWidths();
        }

        /// <summary>
        /// Tells callers whether GetWidth or SetWidth would find a stored width for this visible
        /// index, so they can avoid reading out of range.
        /// </summary>
        public bool ContainsVisibleIndex(int visibleIndex)
        {
            int adjustedIndex = AdjustVisibleIndex(visibleIndex, _reporterPersistenceType.DisplayReprocessedColumn, _reporterPersistenceType.DisplayAcquisitionDateTime, _reporterPersistenceType.DisplaySignedBy, _reporterPersistenceType.DisplayReviewedBy, _reporterPersistenceType.DisplayApprovedBy);
            return VisibleColumnWidths.Count > adjustedIndex;
        }
    }
}
