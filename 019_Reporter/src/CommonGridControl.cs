/*
 * Supplies the shared base for the reporter's grids. The constructor creates one UltraGrid and
 * hooks its layout, row-initialisation and column-move events to abstract handlers that each
 * subclass implements, while keyboard navigation is handled here for all of them. The protected
 * helpers set up RSD bands, row colours and column indices for subclasses. ReporterPersistenceType
 * has to be assigned before SetupRsdBandCommon runs, because that method reads its display flags.
 * TakeDataSourceOffline unbinds the data, and subclasses rebind it through PutDataSourceOnline.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Torsano.Elan.CommandClient;
using ColumnHeader = Infragistics.Win.UltraWinGrid.ColumnHeader;

namespace Reporter
{
    public abstract class CommonGridControl
    {
        public UltraGrid UltraGrid { get; private set; }
        protected ReporterController ReporterController { get; set; }
        public ReporterPersistenceType ReporterPersistenceType { get; set; }
        protected int RowToScrollTo;

        protected abstract void ReporterControllerBeforeInjection();
        protected abstract void ReporterControllerAfterInjection(BoolEventArgs rowRemoved);
        protected abstract void UltraGridInitializeLayout(object sender, InitializeLayoutEventArgs e);
        protected abstract void UltraGridInitializeRow(object sender, InitializeRowEventArgs e);
        protected abstract void UltraGridAfterColPosChanged(object sender, AfterColPosChangedEventArgs e);

        public abstract void ResetGrid();
        public abstract void AttachController(ReporterController reporterController, ReporterPersistenceType reporterPersistenceType);
        public abstract void ClearColumnWidths();
        public abstract void PutDataSourceOnline();

        /// <summary>
        /// The grid exists from construction onward, so UltraGrid is set for every instance; the
        /// handlers are attached once here.
        /// </summary>
        protected CommonGridControl()
        {
            UltraGrid = new UltraGrid();
            UltraGrid.InitializeLayout += UltraGridInitializeLayout;
            UltraGrid.InitializeRow += UltraGridInitializeRow;
            UltraGrid.AfterColPosChanged += UltraGridAfterColPosChanged;
            // KeyDown is handled privately so every subclass gets the same Home/End and paging
            // behaviour.
            UltraGrid.KeyDown += UltraGridKeyDown;
            UltraGrid.DrawFilter = new NoFocusRect();
        }

        /// <summary>
        /// Pins the row-number column: its width can't be changed, its header stays fixed during
        /// horizontal scrolling, and clicking one of its cells selects the whole row.
        /// </summary>
        protected static void SetupRowIndexNumberColumn(UltraGridColumn column)
        {
            column.LockedWidth = true;
            column.Header.Fixed = true;
            column.CellAppearance.BackColor = SystemColors.ControlLight;
            column.CellClickAction = CellClickAction.RowSelect;
            column.CellAppearance.TextHAlign = HAlign.Center;
        }

        /// <summary>
        /// Prepares a band of RSD rows: headers hidden, row text right-aligned and italic, leading
        /// columns fixed. Each optional column's Hidden is the inverse of its display flag, so
        /// turning DisplaySignedBy off hides the signed-by column. The dataset and method file name
        /// columns are hidden whatever the settings.
        /// </summary>
        protected void SetupRsdBandCommon(UltraGridBand band)
        {
            band.ColHeadersVisible = false;
            band.Override.RowAppearance.TextHAlign = HAlign.Right;
            band.Override.RowAppearance.FontData.Italic = DefaultableBoolean.True;

            SetupRowIndexNumberColumn(band.Columns[SampleTableDefinitions.RsdRowIndexNumberColumn]);

            band.Columns[SampleTableDefinitions.RsdColumn].Header.Fixed = true;
            band.Columns[SampleTableDefinitions.RsdSampleTypeColumn].Header.Fixed = true;
            band.Columns[SampleTableDefinitions.RsdSampleTypeColumn].Hidden = !ReporterPersistenceType.DisplayReprocessedColumn;
            band.Columns[SampleTableDefinitions.RsdSampleTypeColumn].CellAppearance.TextHAlign = HAlign.Center;
            band.Columns[SampleTableDefinitions.RsdSampleTypeColumn].CellAppearance.ForegroundAlpha = Alpha.UseAlphaLevel;
            band.Columns[SampleTableDefinitions.RsdSampleTypeColumn].LockedWidth = true;

            band.Columns[SampleTableDefinitions.RsdAcquisitionTimeColumn].Header.Fixed = true;
            band.Columns[SampleTableDefinitions.RsdAcquisitionTimeColumn].Hidden =
                !ReporterPersistenceType.DisplayAcquisitionDateTime;
            band.Columns[SampleTableDefinitions.RsdAcquisitionTimeColumn].CellAppearance.TextHAlign = HAlign.Left;

            band.Columns[SampleTableDefinitions.RsdSignedByColumn].Header.Fixed = true;
            band.Columns[SampleTableDefinitions.RsdSignedByColumn].Hidden =
                !ReporterPersistenceType.DisplaySignedBy;
            band.Columns[SampleTableDefinitions.RsdSignedByColumn].CellAppearance.TextHAlign = HAlign.Left;

            band.Columns[SampleTableDefinitions.RsdReviewedByColumn].Header.Fixed = true;
            band.Columns[SampleTableDefinitions.RsdReviewedByColumn].Hidden =
                !ReporterPersistenceType.DisplayReviewedBy;
            band.Columns[SampleTableDefinitions.RsdReviewedByColumn].CellAppearance.TextHAlign = HAlign.Left;

            band.Columns[SampleTableDefinitions.RsdApprovalStatusByColumn].Header.Fixed = true;
            band.Columns[SampleTableDefinitions.RsdApprovalStatusByColumn].Hidden =
                !ReporterPersistenceType.DisplayApprovedBy;
            band.Columns[SampleTableDefinitions.RsdApprovalStatusByColumn].CellAppearance.TextHAlign = HAlign.Left;

            band.Columns[SampleTableDefinitions.RsdQcStatusColumn].Header.Fixed = true;
            band.Columns[SampleTableDefinitions.RsdQcStatusColumn].Hidden =
                !ReporterPersistenceType.DisplayQcColumn;
            band.Columns[SampleTableDefinitions.RsdQcStatusColumn].CellAppearance.TextHAlign = HAlign.Left;

            band.Columns[SampleTableDefinitions.RsdDatasetFileNameColumn].Hidden = true;
            band.Columns[SampleTableDefinitions.RsdDatasetFileNameColumn].CellAppearance.TextHAlign = HAlign.Left;

            band.Columns[SampleTableDefinitions.RsdMethodFileNameColumn].Hidden = true;
            band.Columns[SampleTableDefinitions.RsdMethodFileNameColumn].CellAppearance.TextHAlign = HAlign.Left;

            // A transparent fore colour keeps the row-number column in place but makes its numbers
            // invisible in RSD rows.
            band.Columns[SampleTableDefinitions.RsdRowIndexNumberColumn].CellAppearance.ForeColor = Color.Transparent;
        }

        /// <summary>
        /// ModeDrc and ModeKed each get a fixed tint, and every other mode falls back to
        /// ControlLight.
        /// </summary>
        protected static Color GetModeColour(ModeType mode)
        {
            switch (mode)
            {
                case ModeType.ModeDrc:
                    return Color.FromArgb(255, 255, 110);
                case ModeType.ModeKed:
                    return Color.FromArgb(235, 255, 208);
            }
            return SystemColors.ControlLight;
        }

        public int NumberOfSelectedRows { get { return UltraGrid.Selected.Rows.Count; } }

        /// <summary>
        /// Zero counts as even, so with zero-based indices the first row is treated as even.
        /// </summary>
        protected static bool IsEvenRow(int rowIndex)
        {
            return (rowIndex % 2 == 0);
        }

        /// <summary>
        /// Undoes a resize of the sample-type column by restoring its fixed width and returns true.
        /// For any other column it changes nothing and returns false.
        /// </summary>
        protected bool DisallowReprocessColumnResize(ColumnHeader columnHeader)
        {
            if (GetColumnIndex(columnHeader) == SampleTableDefinitions.SampleTypeColumn)
            {
                columnHeader.Column.Width = ColumnWidths.SampleTypeColumnWidth;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Indices in RSD bands are shifted up by one so they can be compared with the
        /// SampleTableDefinitions constants. For example, an RSD column at index 2 reports 3, while
        /// index 2 in any other band reports 2.
        /// </summary>
        protected int GetColumnIndex(ColumnHeader columnHeader)
        {
            if (ReporterBandHelper.IsAnyRsdBand(columnHeader.Band.Key))
            {
                return columnHeader.Column.Index + 1;
            }
            return columnHeader.Column.Index;

        }

        public void TakeDataSourceOffline()
        {
            UltraGrid.DataSource = null;
        }

        /// <summary>
        /// A row fails when its QC status cell holds text other than the passed status. Empty text
        /// gives false, the passed text gives false, and any other text gives true. qcStatusColumn
        /// must be a valid cell index for the row.
        /// </summary>
        public static bool RowHasQcFailure(UltraGridRow gridRow, int qcStatusColumn)
        {
            var isQcStatus = !String.IsNullOrEmpty(gridRow.Cells[qcStatusColumn].Value.ToString());
            var isNotPassed = gridRow.Cells[qcStatusColumn].Value.ToString() != Strings.QcStatusPassed;
            return isQcStatus && isNotPassed;
        }

        /// <summary>
        /// Replaces the grid's default handling of navigation keys with scrolls of the first column
        /// or row scroll region; keys not listed pass through unchanged.
        /// </summary>
        private void UltraGridKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyData)
            {
                // Home and End without modifiers scroll to the first and last column instead of
                // moving the active cell.
                case Keys.Home:
                    SuppressKeyAndScrollHorizontally(e, ColScrollAction.First);
                    break;
                case Keys.End:
                    SuppressKeyAndScrollHorizontally(e, ColScrollAction.Last);
                    break;
                // Keys values are bit flags: Space combined with MButton, LButton and RButton
                // gives the key codes of Home, End, PageUp and PageDown. So this case is Ctrl+Home
                // and the next is Ctrl+End, jumping to the first or last row.
                case Keys.Control | Keys.Space | Keys.MButton:
                    SuppressKeyAndScrollVertically(e, RowScrollAction.First);
                    break;
                case Keys.Control | Keys.Space | Keys.LButton | Keys.RButton:
                    SuppressKeyAndScrollVertically(e, RowScrollAction.Last);
                    break;
                // By the same flag arithmetic these cases are PageUp, Ctrl+PageUp and
                // Shift+PageUp, and all of them page up; the next group covers the matching
                // PageDown keys.
                case Keys.Prior:
                case Keys.Control | Keys.Space | Keys.LButton:
                case Keys.Shift | Keys.Space | Keys.LButton:
                    SuppressKeyAndScrollVertically(e, RowScrollAction.PageUp);
                    break;
                case Keys.Next:
                case Keys.Shift | Keys.Space | Keys.RButton:
                case Keys.Control | Keys.Space | Keys.RButton:
                    SuppressKeyAndScrollVertically(e, RowScrollAction.PageDown);
                    break;
            }
        }

        /// <summary>
        /// Setting SuppressKeyPress also marks the event handled, so the grid does not apply its
        /// own movement for the key as well.
        /// </summary>
        private void SuppressKeyAndScrollHorizontally(KeyEventArgs e, ColScrollAction action)
        {
            e.SuppressKeyPress = true;
            UltraGrid.DisplayLayout.ColScrollRegions[0].Scroll(action);
        }

        private void SuppressKeyAndScrollVertically(KeyEventArgs e, RowScrollAction action)
        {
            e.SuppressKeyPress = true;
            UltraGrid.DisplayLayout.RowScrollRegions[0].Scroll(action);
        }
    }
}
