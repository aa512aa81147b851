/*
 * Displays report samples in an UltraGrid: a root row holds one child band per table, each sample
 * row can carry a child band of RSD rows, and columns from the analyte column onward hold analyte
 * values. Selection events go through HandleSelectedCell, which clears the stored selection and
 * the calibration view, remembers the chosen cell by its row index value and column index, and
 * raises the calibration, live-update or QC-tab events. After the data source is rebound,
 * GetUserSelectedCell finds that cell again for ReselectCell and for the full-size toggle.
 * IsAutoScrolled, RowToScrollTo and the row tag counters carry scroll and striping state across
 * injections, and StartingAction must be followed by EndingAction to close the grid's update
 * bracket.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Reporter.Formatting.ReporterCalibration;
using Infragistics.Win.UltraWinEditors;
using System.Windows.Forms;
using System.Linq;
using Torsano.Elan.CommandClient;

namespace Reporter
{
	public class SampleGridControl : CommonGridControl
	{
		/// <summary>
		/// The last argument is the row's cell count, not a column index read from the grid.
		/// </summary>
		public delegate void SelectedAnalyteColumn(int sampleIndex, int columnindex, string columnCaption, int lastColumnIndex);
		public event SelectedAnalyteColumn SelectLiveUpdateAnalyte;
		public delegate void DisabledLiveUpdateColumn();
		public event DisabledLiveUpdateColumn DisableLiveUpdateColumn;
		public delegate void ClickedCalibrationCell(int sampleIndex, string columnCaption, int lastColumnIndex, string tableName);
		public event ClickedCalibrationCell ClickCalibrationCell;
		public delegate void SelectedCalibrationRow(int sampleIndex,int lastAnalyteColumnIndex);
		public event SelectedCalibrationRow SelectCalibrationRow;
		public event RequestedCalibrationImage RequestCalibrationImage;
		public delegate void SwitchToQcTabDelegate(int rowIndexNumber);
		public event SwitchToQcTabDelegate SwitchToQcTab;
		public delegate void ClearCalibrationView();
		public event ClearCalibrationView ClearCalibrationViewPanel;
		public delegate void DeSelectFulSizeCalibPanelDelegate();
		public event DeSelectFulSizeCalibPanelDelegate DeSelectFulSizeCalibPanel;
		public delegate void RowSelectedDelegate();
		public event RowSelectedDelegate RowSelected;

		private const int SignatureRowHeight = 30;
		private const int ApprovalRowHeight = 40;
		/// <summary>
		/// The value 1 has three uses here: the default column width, the root row height, and the
		/// shift added to an RSD column index before its width is looked up.
		/// </summary>
		private const int HiddenGridUiColumnNotInDataSet = 1;
		private const int CalibrationRowHeight = 64;
		/// <summary>
		/// True while the last grid row is fully visible; ScrollToPosition then jumps to the last
		/// row instead of restoring RowToScrollTo. Starts true, so a new grid follows incoming
		/// rows.
		/// </summary>
		private bool IsAutoScrolled { get; set; }
		protected SampleColumnWidths ColumnWidths { get; set; }
		/// <summary>
		/// Next tag handed to a sample row that has none; PutDataSourceOnline resets it to
		/// _rowCountStart. Tags drive the even/odd striping.
		/// </summary>
		private int _rowCount = 1;
		/// <summary>
		/// Raised by one for each injection that removed a row, so after one removal the first
		/// tagged row gets 2 instead of 1 and the stripe pattern shifts by one row.
		/// </summary>
		private int _rowCountStart = 1;
		/// <summary>
		/// Key fragment that marks internal standard columns; matched by substring in
		/// IsCellInternalStandard and GetSampleGridFormatter.
		/// </summary>
		private readonly string _internalStandardText;

		/// <summary>
		/// Last horizontal scroll position, saved on every column-region scroll and written back
		/// when a sample band is laid out again.
		/// </summary>
		private int _horzScrollPosn;
		/// <summary>
		/// Band keys of tables in which a calibration curve row has been initialized; analyte cells
		/// in these tables never raise SelectLiveUpdateAnalyte. Only ResetGrid empties it.
		/// </summary>
		private readonly List<string> _tablesWithCalibRow = new List<string>();

		/// <summary>
		/// The remembered selection is stored as the row's index number value, not its grid
		/// position, so it can be found again after rows are rebuilt; it is valid only while
		/// _hasSelectedCell is true.
		/// </summary>
		private int _selectedCellColumnIndex;
		private bool _hasSelectedCell;
		private int _selectedRowIndexValue;

		public SampleGridControl()
		{
			// Scroll and resize handlers keep IsAutoScrolled current; the column scroll handler
			// records the horizontal position.
			UltraGrid.AfterRowRegionScroll += UltraGridAfterRowRegionScroll;
			UltraGrid.AfterRowRegionSize += UltraGridAfterRowRegionSize;
			UltraGrid.AfterColPosChanged += UltraGridAfterColPosChanged;
			UltraGrid.AfterColRegionScroll += UltraGridAfterColRegionScroll;
			UltraGrid.AfterSelectChange += UltraGridAfterSelectChange;
			UltraGrid.DrawFilter = new MiddleAlignDrawFilter();
			UltraGrid.Invalidated += UltraGridInvalidated;
			IsAutoScrolled = true;
			_internalStandardText = CommonTableDefinitions.UnitSeparatorLeft + QcTableDefinitions.InternalStandardSymbol + CommonTableDefinitions.UnitSeparatorRight;
		}

		/// <summary>
		/// Fires RowSelected on every repaint while rows are selected, not only when the selection
		/// changes.
		/// </summary>
		private void UltraGridInvalidated(object sender, InvalidateEventArgs e)
		{
			if(NumberOfSelectedRows > 0)
			{
				if(RowSelected!=null) RowSelected();
			}
		}

		public delegate System.Drawing.Bitmap RequestedCalibrationImage(int sampleIndex, string columnCaption, string tableName);

		public bool IsCalibRowSelected
		{
			get
			{
				// Only the row matters: IsRowCalibrationCurve reads the sample id cell of the
				// given cell's row, so the first cell is just a handle to that row.
				foreach(UltraGridRow row in UltraGrid.Selected.Rows)
				{
					 var firstCell = row.Cells[0];
					 if(IsRowCalibrationCurve(firstCell)) return true;
				}
				return false;
			}
		}

		private void UltraGridAfterSelectChange(object sender, AfterSelectChangeEventArgs e)
		{
			// A cell selection is handled only when exactly one cell is selected. A row selection
			// always raises RowSelected, but a single row with analyte columns is then handled
			// through its index cell, which leads a calibration row to SelectCalibrationRow.
			if (typeof(UltraGridCell) == e.Type)
			{
				if (!IsSingleCellSelected()) return;
				if (RowSelected != null)  RowSelected();
				HandleSelectedCell(UltraGrid.Selected.Cells[0]);
			}
			else if (typeof(UltraGridRow) == e.Type)
			{
				if (RowSelected != null)  RowSelected();
				if (!SelectedSingleRowHasAnalytes()) return;
				HandleSelectedCell(UltraGrid.Selected.Rows[0].Cells[SampleTableDefinitions.RowIndexNumberColumn]);
			}
		}

		private bool SelectedSingleRowHasAnalytes()
		{
			if (UltraGrid.Selected.Rows.Count != 1) return false;
			// More cells than the analyte column index means at least one analyte column exists.
			return UltraGrid.Selected.Rows[0].Cells.Count > SampleTableDefinitions.AnalyteDataColumn;
		}

		private bool IsSingleCellSelected()
		{
			return (UltraGrid.Selected.Cells.Count == 1);
		}

		private void UltraGridAfterColRegionScroll(object sender, ColScrollRegionEventArgs e)
		{
			_horzScrollPosn = e.ColScrollRegion.Position;
		}

		private void HandleSelectedCell(UltraGridCell cell)
		{
			ResetUserSelectedCell();
			ClearCalibrationWindow();

            // The stored selection and calibration view are cleared before this check, so a cell
            // outside a sample band leaves nothing remembered and an empty panel.
            if (!IsCellInSampleBand(cell)) { return; }

			DeSelectFullSizeCalibPanelButton();
			StoreUserSelectedCell(cell);

			// Sample id and QC status cells never reach the calibration checks; they can only send
			// the user to the QC tab, and only when the row's QC status text equals the failed
			// status.
			if (cell.Column.Index == SampleTableDefinitions.SampleIdColumn || cell.Column.Index == SampleTableDefinitions.QcStatusColumn)
			{
                if (cell.Row.Cells[SampleTableDefinitions.QcStatusColumn].Value.ToString() == Strings.QcStatusFailed && SwitchToQcTab!=null)
                {
                    SwitchToQcTab((int)cell.Row.Cells[SampleTableDefinitions.RowIndexNumberColumn].Value);
                }

				return;
			}

			CheckCalibrationCellClicked(cell);
		}

		private void ResetUserSelectedCell()
		{
			_hasSelectedCell = false;
		}

		private void DeSelectFullSizeCalibPanelButton()
		{
			if (DeSelectFulSizeCalibPanel != null) DeSelectFulSizeCalibPanel();
		}

		private void CheckCalibrationCellClicked(UltraGridCell cell)
		{
			// Live update is turned off before the cases below, so it stays off unless the last
			// branch raises it again.
			DisableCalibrationPanelLiveUpdate();

			// The branches are exclusive and tested in order: an analyte cell in a calibration
			// row, then the index cell of a calibration row, then a plain analyte cell.
			if (IsCellInCalibrationRow(cell))
			{
				SetEventSelectedCalibrationCell(cell);
			}
			else if (IsCellSampleIndexOfCalibrationRow(cell))
			{
				SetEventSelectedCalibrationRow(cell);
			}
			else if (!IsCellInternalStandard(cell) && IsCellInAnalyteColumn(cell) && !CalibRowInsertedForTableWithCell(cell) && SelectLiveUpdateAnalyte != null)
			{
				SelectLiveUpdateAnalyte((int)cell.Row.Cells[SampleTableDefinitions.RowIndexNumberColumn].Value,cell.Column.Index,cell.Column.Header.Caption,cell.Row.Cells.Count);
			}
		}

		private void SetEventSelectedCalibrationRow(UltraGridCell cell)
		{
            if (SelectCalibrationRow != null)
			   SelectCalibrationRow((int)cell.Row.Cells[SampleTableDefinitions.RowIndexNumberColumn].Value,cell.Row.Cells.Count);
		}

		private void SetEventSelectedCalibrationCell(UltraGridCell cell)
		{
            if (ClickCalibrationCell != null)
                ClickCalibrationCell((int)cell.Row.Cells[SampleTableDefinitions.RowIndexNumberColumn].Value, cell.Column.Header.Caption, cell.Row.Cells.Count,cell.Band.Key);
		}

		private void StoreUserSelectedCell(UltraGridCell cell)
		{
			if (cell == null)
			{
				return;
			}

			// Only sample rows directly under the root row are remembered; RSD rows have a sample
			// row as parent and are ignored.
			if (!IsParentRoot(cell))
			{
				return;
			}

			// The index cell of an ordinary row is not stored, but the index cell of a calibration
			// row is, so ReselectCell can select that row again.
			if (IsCellSampleIndexOfNonCalibrationRow(cell))
			{
				return;
			}

			var indexCell = cell.Row.Cells[SampleTableDefinitions.RowIndexNumberColumn];
			var cellValue = indexCell.Value;
			// A row whose index value is not an int cannot be located again, so the previous
			// selection stays cleared.
			if (!(cellValue is int))
			{
				return;
			}
			
			_selectedRowIndexValue = (int)cellValue;
			_selectedCellColumnIndex = cell.Column.Index;
			_hasSelectedCell = true;			
		}

		private static bool CellInLastTable(UltraGridCell cell)
		{
			if (!IsParentRoot(cell))
			{
				return false;
			}

			var siblings = cell.Row.ParentRow.ChildBands;
			var lastRow = siblings.LastRow;
			var lastBandKey = lastRow.Band.Key;
			var cellBandKey = cell.Band.Key;
			return cellBandKey == lastBandKey;
		}

		private static bool IsParentRoot(UltraGridCell cell)
		{
			// Rows without a parent, such as the root row itself, are not under the root.
			if (!cell.Row.HasParent())
			{
				return false;
			}
			return cell.Row.ParentRow.Band.Key == @"Root";
		}

		private void DisableCalibrationPanelLiveUpdate()
		{
            if (DisableLiveUpdateColumn!=null) DisableLiveUpdateColumn();
		}

		private bool IsCellInternalStandard(UltraGridCell cell)
		{
			return cell.Column.Key.Contains(_internalStandardText);
		}

		private bool CalibRowInsertedForTableWithCell(UltraGridCell cell)
		{
			return _tablesWithCalibRow.Contains(cell.Band.Key);
		}

		private void ClearCalibrationWindow()
		{
            if (ClearCalibrationViewPanel!=null) ClearCalibrationViewPanel();
		}

		private static bool IsCellSampleIndexOfNonCalibrationRow(UltraGridCell cell)
		{
			return IsCellInRowIndexColumn(cell) && !IsRowCalibrationCurve(cell);
		}

		private static bool IsCellSampleIndexOfCalibrationRow(UltraGridCell cell)
		{
			return IsCellInRowIndexColumn(cell) && IsRowCalibrationCurve(cell);
		}

		private static bool IsCellInRowIndexColumn(UltraGridCell cell)
		{
			return cell.Column.Index == SampleTableDefinitions.RowIndexNumberColumn;
		}

		public static bool IsCellInCalibrationRow(UltraGridCell cell)
		{
			return IsCellInAnalyteColumn(cell) && IsRowCalibrationCurve(cell);		
		}

		public static bool IsRowCalibrationCurve(UltraGridCell cell)
		{
			// A row is a calibration curve when its sample id text equals the calibration curve
			// string; a null cell gives false.
			return cell != null && (cell.Row.Cells[SampleTableDefinitions.SampleIdColumn].Value.ToString() == Strings.CalibrationCurve);
		}

		private static bool IsCellInAnalyteColumn(UltraGridCell cell)
		{
			// Every column from the analyte data column onward counts as an analyte column.
			return cell.Column.Index >= SampleTableDefinitions.AnalyteDataColumn;
		}

		public static bool IsCellInSampleBand(UltraGridCell cell)
		{
			return cell != null &&  (BandType.Sample == ReporterBandHelper.GetBandType(cell.Band.Key));
		}

		public override void AttachController(ReporterController reporterController, ReporterPersistenceType reporterPersistenceType)
		{
			// AddingOrRemovingTable and RefreshSampleGrid both take the data source offline;
			// PutDataSourceOnline binds it again later.
			ReporterController = reporterController;
			ReporterController.AddingOrRemovingTable += TakeDataSourceOffline;
			ReporterController.AfterInjection += ReporterControllerAfterInjection;
			ReporterController.BeforeInjection += ReporterControllerBeforeInjection;
			ReporterController.RefreshSampleGrid += TakeDataSourceOffline;
			ReporterController.SampleGridFullSizeToggledEvent += ReporterControllerSampleGridFullSizeToggled;

			// ColumnWidths is created here, so AttachController must run before the layout is
			// initialized, since band setup and column resizing read it.
			ColumnWidths = new SampleColumnWidths(ReporterController.SelectedTableType, SampleTableDefinitions.SampleIdColumn, SampleTableDefinitions.SampleTypeColumn, SampleTableDefinitions.AcquisitionTimeColumn, SampleTableDefinitions.RowIndexNumberColumn, SampleTableDefinitions.SignedByColumn, SampleTableDefinitions.ReviewedByColumn, SampleTableDefinitions.ApprovalStatusColumn);

			ReporterPersistenceType = reporterPersistenceType;
		}

		public void ReporterControllerSampleGridFullSizeToggled()
		{
			SetupHorizontalScrollPositionToUserSelectedCell();
		}

		private UltraGridCell GetUserSelectedCell()
		{
			if (!_hasSelectedCell)
			{
				return null;
			}

			// Searches the child bands of the first root row, one per table. The first band whose
			// index range covers the stored value decides the result; a mismatch there returns
			// null without trying later bands.
			var firstRow = UltraGrid.Rows[0];
			var childBands = firstRow.ChildBands;
			if (childBands == null)
			{
				return null;
			}
			
			foreach (var band in childBands)
			{
				var rows = band.Rows;
				if (rows == null)
				{
					continue;
				}

				int offsetFromFirstRow;
				if (!IsSelectedIndexInBand(rows, out offsetFromFirstRow))
				{
					continue;
				}

				// The offset assumes index numbers rise by one per row; a gap can push it past the
				// row count or onto a row with another index, and both give null.
				if (offsetFromFirstRow >= rows.Count)
				{
					return null;
				}
				var offsetRow = rows[offsetFromFirstRow];
				if (offsetRow == null)
				{
					return null;
				}
				// The stored column index may not exist in this table, for example when it has
				// fewer analyte columns.
				if (offsetRow.Cells.Count <= _selectedCellColumnIndex)
				{
					return null;
				}
				var offsetRowCell = offsetRow.Cells[_selectedCellColumnIndex];

				var offsetRowSampleIndexCell = offsetRow.Cells[SampleTableDefinitions.RowIndexNumberColumn];
				// Example: first index 5, last 12, stored 8 gives offset 3, and rows[3] is
				// returned only if its own index cell holds 8.
				return CheckCellMatchesSelectedIndex(offsetRowSampleIndexCell) ? offsetRowCell : null;
			}
			return null;
		}

		private bool CheckCellMatchesSelectedIndex(UltraGridCell offsetRowSampleIndexCell)
		{
			if (offsetRowSampleIndexCell == null)
			{
				return false;
			}

			var cellValue = offsetRowSampleIndexCell.Value;
			if (!(cellValue is int))
			{
				return false;
			}

			return (int)cellValue == _selectedRowIndexValue;
		}

		private bool IsSelectedIndexInBand(RowsCollection rowsCollection, out int offsetFromFirstRow)
		{
			var lastRow = rowsCollection.Last();
			offsetFromFirstRow = 0;
			int lastRowIndex;
			if (!FoundRowIndexNumber(lastRow, out lastRowIndex))
			{
				return false;
			}

			var firstRow = rowsCollection.First();
			int firstRowIndex;
			if (!FoundRowIndexNumber(firstRow, out firstRowIndex))
			{
				return false;
			}
			
			// True when firstRowIndex <= stored value <= lastRowIndex; the offset is set only in
			// that case and is 0 otherwise.
			var result = lastRowIndex >= _selectedRowIndexValue && !(_selectedRowIndexValue < firstRowIndex);
			if (result)
			{
				offsetFromFirstRow = _selectedRowIndexValue - firstRowIndex;
			}

			return result;
		}

		private static bool FoundRowIndexNumber(UltraGridRow rowInBand, out int indexNumber)
		{
			indexNumber = 0;
			if (rowInBand == null)
			{
				return false;
			}
			var cells = rowInBand.Cells;
			if (cells == null)
			{
				return false;
			}
			// Rows with too few cells, such as RSD rows, have no index cell at this position and
			// give false.
			if (cells.Count <= SampleTableDefinitions.RowIndexNumberColumn)
			{
				return false;
			}
			var cell = cells[SampleTableDefinitions.RowIndexNumberColumn];
			if (cell == null)
			{
				return false;
			}
			var value = cell.Value;
			if (!(value is int))
			{
				return false;
			}
			indexNumber = (int)value;
			return true;
		}

		private void SetupHorizontalScrollPositionToUserSelectedCell()
		{
			var foundCell = GetUserSelectedCell();
			if (foundCell == null)
			{
				return;
			}
			// Scrolls vertically within the active row region and horizontally within the active
			// column region until the cell is shown.
			UltraGrid.ActiveRowScrollRegion.ScrollCellIntoView(foundCell, UltraGrid.ActiveColScrollRegion);
		}

		public override void PutDataSourceOnline()
		{
			// Binds only when the grid is unbound. Resetting the counter makes sample row tags
			// start again at _rowCountStart as rows are initialized.
			if (UltraGrid.DataSource == null)
			{
				_rowCount = _rowCountStart;
				UltraGrid.DataSource = ReporterController.GridDataSource;
			}
		}

		public void ReselectCell()
		{
			var cell = GetUserSelectedCell();
			if (cell == null)
			{
				return;
			}

			// The handler is detached while the cell is added to the selection; otherwise
			// HandleSelectedCell would run, clear the stored cell and empty the calibration view.
			// The matching events are raised directly below, then the handler is attached again.
			UltraGrid.AfterSelectChange -= UltraGridAfterSelectChange;
			UltraGrid.Selected.Cells.Add(cell);

			if (IsCellSampleIndexOfCalibrationRow(cell))
			{
				// For a calibration row index cell the whole row is also activated and selected,
				// as a user row selection would do.
				UltraGrid.ActiveRow = cell.Row;
				UltraGrid.Selected.Rows.Add(cell.Row);
				SetEventSelectedCalibrationRow(cell);
			}
			else if (IsCellInCalibrationRow(cell))
			{
				SetEventSelectedCalibrationCell(cell);
			}
			UltraGrid.AfterSelectChange += UltraGridAfterSelectChange;
		}

		public void SwitchTables(SampleReporterTableType tableType)
		{
            ColumnWidths.Type = tableType;
		}

		public bool ShowRsds { get; set; }

		public static bool IsRsdRow(UltraGridRow row)
		{
			// Rows with no child bands but with a parent row count as RSD rows.
			return row.ChildBands == null && row.ParentRow != null;
		}

		protected override void UltraGridInitializeLayout(object sender, InitializeLayoutEventArgs e)
		{
			// Every column gets width 1 by default, so columns not given a width below stay at one
			// pixel.
			e.Layout.Override.DefaultColWidth = HiddenGridUiColumnNotInDataSet;

			// The approval height is applied after the signature height and wins when both apply:
			// signed by and approved by shown with challenging enabled give 40. Without
			// challenging enabled the grid default stays.
			e.Layout.Override.DefaultRowHeight = (ReporterPersistenceType.DisplaySignedBy || ReporterPersistenceType.DisplayReviewedBy) && ESSettings.IsChallengingEnabled ? SignatureRowHeight : e.Layout.Override.DefaultRowHeight;
			e.Layout.Override.DefaultRowHeight = (ReporterPersistenceType.DisplayApprovedBy) && ESSettings.IsChallengingEnabled  ? ApprovalRowHeight : e.Layout.Override.DefaultRowHeight;
							
			foreach (var band in e.Layout.Bands)
			{
				// Column 0 is hidden in every band, including the root.
				band.Columns[0].Hidden = true; 
				if (ReporterBandHelper.IsRootBand(band.Key))
				{
					band.Indentation = 0;
					// The root band shows no headers and its rows are one pixel high, so only its
					// child tables are seen.
					band.ColHeadersVisible = false;
				}
				else if (ReporterBandHelper.IsRsdBand(band.Key))
				{
					SetupRsdBand(band);
				}
				else
				{
					SetupSampleBand(band);
				}
			}
			// The layout rebuild drops the selection, so the remembered cell is selected again at
			// the end.
			ReselectCell();
		}

		private static void SetupBandsCommon(UltraGridBand band)
		{
			band.Indentation = 0;
		}

		private void SetupRsdBand(UltraGridBand band)
		{
			SetupBandsCommon(band);
			SetupRsdBandCommon(band);

			foreach (var column in band.Columns)
			{
				if (column.Index >= SampleTableDefinitions.RsdRowIndexNumberColumn)
				{
					// RSD columns sit one position left of the matching sample columns, so RSD
					// column i takes the width of sample column i+1.
					column.Width = ColumnWidths.GetWidth(column.Index + HiddenGridUiColumnNotInDataSet);
				}

				// Every RSD column gets an editor whose formatter uses the RSD decimal places
				// setting.
				column.Editor = new CustomEditorWithText(new DefaultEditorOwner(new DefaultEditorOwnerSettings()), new UltraGridFormatterRsd(ReporterController), new RsdGridFormatter(ReporterControl.MaxCharacters, ReporterPersistenceType.RsdDecimalPlaces));
			}	
		}

		private void SetupSampleBand(UltraGridBand band)
		{
			SetupBandsCommon(band);
			band.ColHeaderLines = 3;
			band.Columns[SampleTableDefinitions.RsdDataRelationColumn].Hidden = true;
			band.Columns[SampleTableDefinitions.SampleTypeColumn].Hidden = !ReporterPersistenceType.DisplayReprocessedColumn;
			band.Columns[SampleTableDefinitions.SampleTypeColumn].CellAppearance.TextHAlign = HAlign.Center;
			band.Columns[SampleTableDefinitions.SampleTypeColumn].CellAppearance.ForegroundAlpha = Alpha.UseAlphaLevel;
			// Signed by, reviewed by and approval columns show only when their display option is
			// on and challenging is enabled.
			band.Columns[SampleTableDefinitions.SignedByColumn].Hidden = (!ReporterPersistenceType.DisplaySignedBy || !ESSettings.IsChallengingEnabled);
			band.Columns[SampleTableDefinitions.SignedByColumn].CellMultiLine = DefaultableBoolean.True;
			band.Columns[SampleTableDefinitions.ReviewedByColumn].Hidden = (!ReporterPersistenceType.DisplayReviewedBy || !ESSettings.IsChallengingEnabled);
			band.Columns[SampleTableDefinitions.ReviewedByColumn].CellMultiLine = DefaultableBoolean.True;
			band.Columns[SampleTableDefinitions.ApprovalStatusColumn].Hidden = (!ReporterPersistenceType.DisplayApprovedBy || !ESSettings.IsChallengingEnabled);
			band.Columns[SampleTableDefinitions.ApprovalStatusColumn].CellMultiLine = DefaultableBoolean.True;
			band.Columns[SampleTableDefinitions.AcquisitionTimeColumn].Hidden = !ReporterPersistenceType.DisplayAcquisitionDateTime;
			band.Columns[SampleTableDefinitions.QcStatusColumn].Hidden = !ReporterPersistenceType.DisplayQcColumn;
			band.Columns[SampleTableDefinitions.DatasetFileNameColumn].Hidden = true;
			band.Columns[SampleTableDefinitions.MethodFileNameColumn].Hidden = true;
			band.Override.RowAppearance.TextHAlign = HAlign.Left;

			SetupRowIndexNumberColumn(band.Columns[SampleTableDefinitions.RowIndexNumberColumn]);
			band.Columns[SampleTableDefinitions.SampleIdColumn].CellMultiLine = DefaultableBoolean.False;
			// These columns are marked fixed, which in UltraGrid keeps them in place during
			// horizontal scrolling.
			band.Columns[SampleTableDefinitions.SampleIdColumn].Header.Fixed = true;
			band.Columns[SampleTableDefinitions.AcquisitionTimeColumn].Header.Fixed = true;
			band.Columns[SampleTableDefinitions.QcStatusColumn].Header.Fixed = true;
			band.Columns[SampleTableDefinitions.SignedByColumn].Header.Fixed = true;
			band.Columns[SampleTableDefinitions.ReviewedByColumn].Header.Fixed = true;
			band.Columns[SampleTableDefinitions.ApprovalStatusColumn].Header.Fixed = true;
			band.Columns[SampleTableDefinitions.SampleTypeColumn].Header.Fixed = true;
			band.Columns[SampleTableDefinitions.SampleTypeColumn].LockedWidth = true;

			// Restores the horizontal position saved before the layout was rebuilt.
			SetupHorizontalScrollPosition();

			foreach (var column in band.Columns)
			{
				ColumnWidths.Initialize(column.Index);

				// Columns before the index column keep the default width; the index column and
				// those after it take stored widths.
				if (column.Index >= SampleTableDefinitions.RowIndexNumberColumn)
				{
					column.Width = ColumnWidths.GetWidth(column.Index);
				}

				column.Editor = new CustomEditorWithText(new DefaultEditorOwner(new DefaultEditorOwnerSettings()), new UltraGridFormatterSample(ReporterController), GetSampleGridFormatter(column.Key));

				if (!column.Hidden)
				{
					// Only visible columns get a header colour, chosen from the analyte mode for
					// this table and column key.
					column.Header.Appearance.BackColor = GetModeColour(ReporterController.GetAnalyteModeSampleGrid(column.Band.Key, column.Key));
				}				
			}			
		}

		private void SetupHorizontalScrollPosition()
		{
			UltraGrid.ActiveColScrollRegion.Position = _horzScrollPosn;
		}

		private GridFormatter GetSampleGridFormatter(string columnKey)
		{
			// Intensity and net intensity tables use their own decimal places for all columns;
			// concentration tables use percent recovery places for internal standard columns.
			// Every other case, including other table types, uses concentration decimal places.
			if (ReporterController.SelectedTableType == SampleReporterTableType.Intensities)
			{
				return new GridFormatter(ReporterControl.MaxCharacters, ReporterPersistenceType.IntensityDecimalPlaces);
			}

			if (ReporterController.SelectedTableType == SampleReporterTableType.NetIntensities)
			{
				return new GridFormatter(ReporterControl.MaxCharacters, ReporterPersistenceType.NetIntensityDecimalPlaces);
			}

			if (ReporterController.SelectedTableType == SampleReporterTableType.Concentrations)
			{
				if (columnKey.Contains(_internalStandardText))
				{
					return new ConcentrationsPercentRecoveryGridFormatter(ReporterControl.MaxCharacters, ReporterPersistenceType.PercentRecoveryDecimalPlaces);
				}
			}

			return new GridFormatter(ReporterControl.MaxCharacters, ReporterPersistenceType.ConcentrationDecimalPlaces);
		}

		protected override void UltraGridInitializeRow(object sender, InitializeRowEventArgs e)
		{
			// Rows of the top band are always expanded; child rows are expanded only while RSDs
			// are shown.
			e.Row.Expanded = e.Row.Band.ParentBand == null || (ShowRsds);
			
			if (ReporterBandHelper.IsRootBand(e.Row.Band.Key))
			{
				e.Row.Height = HiddenGridUiColumnNotInDataSet;
			}
			else
			{
				e.Row.Activation = Activation.NoEdit;
				
				if (ReporterBandHelper.IsRsdBand(e.Row.Band.Key))
				{
					e.Row.Cells[SampleTableDefinitions.RsdRowIndexNumberColumn].SelectedAppearance.ForeColor = Color.Transparent;
					e.Row.Cells[SampleTableDefinitions.RsdColumn].Appearance.TextHAlign = HAlign.Left;

					// An RSD row takes the stripe colour of its parent sample row from the
					// parent's tag, so the parent must already have an int tag.
					var sampleIndex = (int)e.Row.ParentRow.Tag;
					var sampleTypeColumnIndex = SampleTableDefinitions.RsdSampleTypeColumn;

					var backGroundColourForRsd = IsEvenRow(sampleIndex) ? SystemColors.ButtonFace : Color.White;
					SetCellPropertiesForSample(e, sampleTypeColumnIndex, backGroundColourForRsd);
				}
				else
				{
					// A tag is given only once. Example: with a start of 1, rows are tagged 1, 2,
					// 3 and IsEvenRow picks the ButtonFace colour for the even ones.
					if (e.Row.Tag == null)
					{
						e.Row.Tag = _rowCount++;
					}
					var sampleIndex = (int)e.Row.Tag;
					var sampleTypeColumnIndex = SampleTableDefinitions.SampleTypeColumn;

					// A calibration row still takes a tag, but it is taller, gets curve images in
					// its analyte cells and always uses ControlLight instead of a stripe colour.
					if (IsRowCalibrationCurve(e.Row.Cells[SampleTableDefinitions.SampleIdColumn]))
					{
						e.Row.Height = CalibrationRowHeight;
						AddCalibrationBackgroundImages(e.Row.Cells);

						var key = e.Row.Band.Key;
						if (!_tablesWithCalibRow.Contains(key))
						{
							_tablesWithCalibRow.Add(key);
						}
						SetCellPropertiesForSample(e, sampleTypeColumnIndex, SystemColors.ControlLight);
					}
					else
					{
						var backGroundColourForSample = IsEvenRow(sampleIndex) ? SystemColors.ButtonFace : Color.White;
						SetCellPropertiesForSample(e, sampleTypeColumnIndex, backGroundColourForSample);					
					}
				}
			}
		}

		private void SetCellPropertiesForSample(InitializeRowEventArgs e, int sampleTypeColumnIndex, Color backGroundColourForSample)
		{
			var row = e.Row;
			// The sample type cell text is parsed as a SampleDataType name; Enum.Parse throws on
			// text that names no member. Diluted rows get blue text.
			var type = (SampleDataType)Enum.Parse(typeof(SampleDataType), row.Cells[sampleTypeColumnIndex].Value.ToString());
			if (type == SampleDataType.Diluted)
			{
				row.Appearance.ForeColor = Color.Blue;
			}
			row.Appearance.BackColor = backGroundColourForSample;
		}

		private void AddCalibrationBackgroundImages(CellsCollection cells)
		{
			// No images are requested in View state; EndingAction rebinds the data when View is
			// left, which initializes the rows again.
			if (ReporterUiLogic.State == ReporterUiLogic.States.View) return;

			if (RequestCalibrationImage != null)
			{
				var sampleIndex = (int)cells[SampleTableDefinitions.RowIndexNumberColumn].Value;
				for (var index = SampleTableDefinitions.AnalyteDataColumn; index < cells.Count; index++)
				{
					// One image is requested per analyte cell by header caption and band key; a
					// null image leaves the cell unchanged.
					var image = RequestCalibrationImage(sampleIndex, cells[index].Column.Header.Caption, cells[index].Column.Band.Key);
					if (image != null)
					{
						cells[index].Appearance.ImageBackground = image;
						cells[index].Appearance.ImageBackgroundStyle = ImageBackgroundStyle.Centered;
					}
				}
			}
		}

		private void UltraGridAfterRowRegionScroll(object sender, RowScrollRegionEventArgs e)
		{
			// Scrolling or resizing recomputes whether the view is at the bottom, which decides
			// how ScrollToPosition acts after the next injection.
			IsAutoScrolled = IsScrollBarAtMaximumPosition();
		}

		private void UltraGridAfterRowRegionSize(object sender, RowScrollRegionEventArgs e)
		{
			IsAutoScrolled = IsScrollBarAtMaximumPosition();
		}

		protected override void ReporterControllerBeforeInjection()
		{
			// Saves the first row region's scroll position before new data arrives.
			RowToScrollTo = UltraGrid.DisplayLayout.RowScrollRegions[0].ScrollPosition;
		}

		protected override void ReporterControllerAfterInjection(BoolEventArgs rowRemoved)
		{
			// A removed row shifts later tags and the saved position up: two rows when RSDs are
			// shown (a sample and its RSD row), otherwise one.
			if (rowRemoved.Value == true)
			{
				_rowCountStart++;
				RowToScrollTo -= ShowRsds ? 2 : 1;
			}

			PutDataSourceOnline();
			ScrollToPosition();
		}

		private void ScrollToPosition()
		{
			if (IsAutoScrolled)
			{
				// Auto-scrolled views follow new rows to the end; other views return to the saved
				// position.
				UltraGrid.DisplayLayout.RowScrollRegions[0].Scroll(RowScrollAction.LastRow);
			}
			else
			{
				UltraGrid.DisplayLayout.RowScrollRegions[0].ScrollPosition = RowToScrollTo;
			}
		}

		public void StartingAction()
		{
			// Opens the update bracket that EndingAction closes; the two must be called in pairs.
			UltraGrid.BeginUpdate();
			UltraGrid.SuspendRowSynchronization();
			RowToScrollTo = CalculateRowToScrollTo();
		}

		private int CalculateRowToScrollTo()
		{
			if (ReporterUiLogic.IsShowingRsds)
			{
				// Example when IsShowingRsds is true: position 5 becomes 9 with ShowRsds on, and
				// position 10 becomes 6 (integer division) with it off. Otherwise the position is
				// kept.
				if (ShowRsds)
				{
					return UltraGrid.DisplayLayout.RowScrollRegions[0].ScrollPosition * 2 - 1;
				}
				return UltraGrid.DisplayLayout.RowScrollRegions[0].ScrollPosition / 2 + 1;
			}
			return UltraGrid.DisplayLayout.RowScrollRegions[0].ScrollPosition;
		}

		public void EndingAction(ReporterUiLogic.States previousState)
		{
			// Leaving View state rebinds the data, which initializes the rows again, including
			// calibration images.
			if (previousState == ReporterUiLogic.States.View)
			{
				TakeDataSourceOffline();
				PutDataSourceOnline();
			}
			UltraGrid.ResumeRowSynchronization();
			UltraGrid.EndUpdate();
			// Repaints before scrolling so the scroll works on the updated rows.
			UltraGrid.Update();
			ScrollToPosition();
		}

		public int GetHiddenUiColumnCount()
		{
			// Band 1 is the first table band; with no table band the count is 0.
			if (UltraGrid.DisplayLayout.Bands.Count <= 1)
			{
				return 0;
			}
			var sampleBand = UltraGrid.DisplayLayout.Bands[1];
			var count = sampleBand.Columns.Cast<UltraGridColumn>().Count(column => column.Hidden);
			// One is subtracted for column 0, which the layout hides in every band.
			return count - 1;
		}

		public UltraGridRow GetLastVisibleRowInRowScrollRegion()
		{
			var visibleRows = new VisibleRow[UltraGrid.DisplayLayout.RowScrollRegions[0].VisibleRows.Count];
			UltraGrid.DisplayLayout.RowScrollRegions[0].VisibleRows.CopyTo(visibleRows, 0);
			// Walks the visible rows from the bottom and returns the first whose element ends
			// above its parent's bottom edge, so a clipped last row is skipped; null when none
			// qualifies.
			return visibleRows.Reverse()
				.Select(visibleRow => visibleRow.Row)
				.Select(row => new { row, rowElement = row.GetUIElement(UltraGrid.DisplayLayout.RowScrollRegions[0]) })
				.Where(c => c.rowElement != null && c.rowElement.Parent.Rect.Bottom > c.rowElement.Rect.Bottom)
				.Select(c => c.row)
				.FirstOrDefault();
		}

		private bool IsScrollBarAtMaximumPosition()
		{
			var lastVisibleRow = GetLastVisibleRowInRowScrollRegion();
			if (lastVisibleRow == null)
			{
				// With no fully visible row the grid counts as scrolled to the end.
				return true;
			}

			var lastRow = GetLastRowInGrid();
			return lastRow == lastVisibleRow;
		}

		private UltraGridRow GetLastRowInGrid()
		{
			var lastBand = GetLastBand();
			// With RSDs shown and RSD rows under the last sample row, the last grid row is the
			// last RSD row; hidden rows are skipped.
			if (ShowRsds && IsLastRowAnRsd(lastBand))
			{
				lastBand = GetRsdBand(lastBand);
			}

			var rows = new UltraGridRow[lastBand.Rows.Count];
			lastBand.Rows.CopyTo(rows, 0);
			return rows.Reverse().FirstOrDefault(row => !row.HiddenResolved);
		}

		private static bool IsLastRowAnRsd(UltraGridChildBand lastBand)
		{
			// Child band 0 of a sample row is taken as its RSD band.
			return lastBand.Rows.Last().ChildBands[0].Rows.Count > 0;
		}

		private static UltraGridChildBand GetRsdBand(UltraGridChildBand lastBand)
		{
			return lastBand.Rows.Last().ChildBands[0];
		}

		private UltraGridChildBand GetLastBand()
		{
			return UltraGrid.Rows[0].ChildBands[UltraGrid.Rows[0].ChildBands.Count - 1];
		}

		public static Color GetHeaderTextColour(bool failedQc)
		{
			return failedQc ? Color.FromArgb(255, 0, 0) : Color.FromArgb(0, 0, 0);
		}

		protected override void UltraGridAfterColPosChanged(object sender, AfterColPosChangedEventArgs e)
		{
			var columnIndex = GetColumnIndex(e.ColumnHeaders[0]);

			// A reprocess column that may not be resized, or a width equal to the stored one, ends
			// the handler.
			if (DisallowReprocessColumnResize(e.ColumnHeaders[0]))
			{
				return;
			}

			if (e.ColumnHeaders[0].Column.Width == ColumnWidths.GetWidth(columnIndex))
			{
				return;
			}

			// Only widths of columns after the index column are stored.
			if (columnIndex > SampleTableDefinitions.RowIndexNumberColumn)
			{
				ColumnWidths.SetWidth(columnIndex, e.ColumnHeaders[0].Column.Width);
			}

			// The width is copied to the same column in every table and to the column one place
			// left in each sample row's RSD band. Example: sample column 7 at 120 sets column 7 in
			// every table and RSD column 6 to 120.
			foreach (UltraGridChildBand band in UltraGrid.Rows[0].ChildBands)
			{
				if (columnIndex < band.Band.Columns.Count - 1)
				{
					band.Band.Columns[columnIndex].Width = ColumnWidths.GetWidth(columnIndex);
					foreach (UltraGridRow row in band.Rows)
					{
						row.ChildBands[0].Band.Columns[columnIndex-1].Width = ColumnWidths.GetWidth(columnIndex);
					}
				}
			}
		}

		public override void ClearColumnWidths()
		{
			ColumnWidths.ClearColumnWidths();
		}

		public override void ResetGrid()
		{
			// Clears tag counters, horizontal scroll, stored widths, calibration table keys and
			// the remembered selection together.
			_rowCount = _rowCountStart = 1;
			UltraGrid.ActiveColScrollRegion.Position = 0;
			_horzScrollPosn = 0;
			ClearColumnWidths();
			_tablesWithCalibRow.Clear();
			ResetUserSelectedCell();
		}
	}
}
