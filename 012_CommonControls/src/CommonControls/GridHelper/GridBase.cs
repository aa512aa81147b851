/*
 * Adds spreadsheet-style keyboard and mouse handling to an Infragistics XamDataGrid hosted in a
 * derived UserControl. Typing starts edit mode, Enter commits and moves down, Delete and Backspace
 * clear, Ctrl+D fills down, and Shift+arrows, Shift+click and dragging extend a cell selection.
 * The derived control must call SetGrid before any handler runs, then attach the protected
 * handlers to the grid's preview events. Cell positions taken from RecordManager.Sorted are
 * gathered in a SelectedCellsCollection, and AddRange replaces the grid's selection with them. Two
 * flags carry state between events: _shiftPressed, which lasts from Shift key-down to key-up, and
 * _validationFailed, which is set by the validation error handler and reset by the next Enter,
 * arrow key or click.
 */
namespace CommonControls.GridHelper
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows;
	using System.Windows.Automation.Peers;
	using System.Windows.Automation.Provider;
	using System.Windows.Controls;
	using System.Windows.Input;
	using Infragistics.Windows;
	using Infragistics.Windows.DataPresenter;
	using Infragistics.Windows.DataPresenter.Events;
	using Infragistics.Windows.Editors;

	public abstract class GridBase : UserControl
  {
    /// <summary>
    /// Cells gathered by the shift, click and drag handlers. They reach the grid's own selection
    /// only when AddRange copies them in.
    /// </summary>
    private readonly SelectedCellsCollection _selectedCellsCollection;
	  /// <summary>
	  /// Assigned only in SetGrid. Every handler dereferences it, so SetGrid must run before any
	  /// event arrives.
	  /// </summary>
	  private XamDataGrid _xamDataGrid;

	  /// <summary>
	  /// While true, arrow keys extend the selection, and the plain arrow, Enter and
	  /// Delete/Backspace handling is skipped.
	  /// </summary>
	  private bool _shiftPressed;
    /// <summary>
    /// Set just before a button under the cursor is invoked on mouse up, so that the next mouse
    /// move skips drag selection once.
    /// </summary>
    private bool _bypassMouseMove;
    /// <summary>
    /// Lets Enter, the arrow keys and left clicks avoid moving or reselecting after a failed edit.
    /// Each of them resets it afterwards.
    /// </summary>
    private bool _validationFailed;

    protected GridBase()
    {
      _selectedCellsCollection = new SelectedCellsCollection();
    }

    /// <summary>
    /// Order matters. Ctrl+D wins over everything. With no active cell, only Delete is handled,
    /// because the later steps dereference ActiveCell. Shift and typing keys are processed before
    /// the Shift check, so Shift+letter still starts editing. Plain arrows, Enter and
    /// Delete/Backspace run only without Shift.
    /// </summary>
    protected void OnPreviewKeyDown(object sender, KeyEventArgs e)
    {
      if (ProcessFillDown(e))
      {
        return;
      }

      if (_xamDataGrid.ActiveCell == null)
      {
        ProcessDeleteKey(e);
        return;
      }

      ProcessShiftArrows(e);
      ProcessOtherKeys(e);

      if (_shiftPressed)
      {
        return;
      }

      ProcessArrowKeys(e);
      ProcessEnterKey(e);
      ProcessDeleteBackspaceKeys(e);
    }

    /// <summary>
    /// Does nothing in edit mode, so Delete and Backspace keep their text-editing meaning inside an
    /// editor. Backspace falls through ProcessDeleteKey unchanged, because that method reacts only
    /// to Delete.
    /// </summary>
    private void ProcessDeleteBackspaceKeys(KeyEventArgs keyEventArgs)
    {
      if (_xamDataGrid.ActiveCell.IsInEditMode)
      {
        return;
      }

      ProcessDeleteKey(keyEventArgs);

      if (keyEventArgs.Key != Key.Back)
      {
        return;
      }

      // Backspace clears through the grid's own command and then opens the editor, so the user can
      // type a replacement at once.
      _xamDataGrid.ExecuteCommand(DataPresenterCommands.ClearCellContents);
      _xamDataGrid.ExecuteCommand(DataPresenterCommands.StartEditMode);
    }

    private void ProcessDeleteKey(KeyEventArgs keyEventArgs)
    {
      if (keyEventArgs.Key != Key.Delete)
      {
        return;
      }

      ClearContents();
    }


    /// <summary>
    /// Only records the failure. The next Enter, arrow key or left click reads the flag.
    /// </summary>
    protected void OnEditModeValidationError(object sender, EditModeValidationErrorEventArgs e)
    {
      _validationFailed = true;
    }

    protected void OnClearContents(object sender, RoutedEventArgs e)
    {
      ClearContents();
    }

    /// <summary>
    /// Acts on the first non-empty selection kind only: cells, then whole records, then whole
    /// fields. If cells are selected, any selected records are left untouched. Every value is
    /// cleared through the virtual ClearCellValue.
    /// </summary>
    private void ClearContents()
    {
      if (_xamDataGrid.SelectedItems.Cells.Count > 0)
      {
        foreach (Cell cell in _xamDataGrid.SelectedItems.Cells)
        {
          ClearCellValue(cell);
        }

        return;
      }

      if (_xamDataGrid.SelectedItems.Records.Count > 0)
      {
        foreach (Record record in _xamDataGrid.SelectedItems.Records)
        {
          foreach (Cell cell in ((DataRecord)record).Cells)
          {
            ClearCellValue(cell);
          }
        }

        return;
      }

      if (_xamDataGrid.SelectedItems.Fields.Count > 0)
      {
        // A selected field is cleared in every record of the grid's Records collection, and each
        // record is cast to DataRecord.
        foreach (DataRecord record in _xamDataGrid.Records)
        {
          foreach (Field field in _xamDataGrid.SelectedItems.Fields)
          {
            ClearCellValue(record.Cells[field]);
          }
        }

        return;
      }
    }

    /// <summary>
    /// Unlike ClearContents, this checks all three selection kinds. The cell counts as selected if
    /// it is selected directly, is part of a selected record, or lies in a selected field.
    /// </summary>
    private bool SelectedItemsContainsCell(Cell cell)
    {
      if (_xamDataGrid.SelectedItems.Cells.Contains(cell))
      {
        return true;
      }

      if (_xamDataGrid.SelectedItems.Records.Cast<DataRecord>().Any(record => record.Cells.Contains(cell)))
      {
        return true;
      }

      return
        _xamDataGrid.Records.Cast<DataRecord>().Any(
          record => _xamDataGrid.SelectedItems.Fields.Cast<Field>().Any(field => record.Cells[field] == cell));
    }

    private bool ProcessFillDown(KeyEventArgs e)
    {
      // Ctrl must be the only modifier, so Ctrl+Shift+D does not fill. Returning true stops
      // OnPreviewKeyDown, but e.Handled is not set.
      if (e.Key == Key.D && Keyboard.Modifiers == ModifierKeys.Control)
      {
        ExecuteFillDown();
        return true;
      }

      return false;
    }

    /// <summary>
    /// Public so that commands outside the keyboard path can trigger it. It uses the same cells,
    /// records, fields priority as ClearContents.
    /// </summary>
    public void ExecuteFillDown()
    {
      if (_xamDataGrid.SelectedItems.Cells.Count > 0)
      {
        FillDownCells();
        return;
      }

      if (_xamDataGrid.SelectedItems.Records.Count > 0)
      {
        FillDownRecords();
        return;
      }

      if (_xamDataGrid.SelectedItems.Fields.Count > 0)
      {
        FillDownFields();
      }
    }

    /// <summary>
    /// For each field among the selected cells, takes the value of the cell in the top-most
    /// viewable row and writes it into every selected cell of that field. Example: cells of one
    /// field in viewable rows 2, 3 and 4 all receive the row 2 value, and row 2 is rewritten with
    /// itself.
    /// </summary>
    private void FillDownCells()
    {
      var topValues = new Hashtable();
      var lowestRow = new Hashtable();

      var cellCollection = new Cell[_xamDataGrid.SelectedItems.Cells.Count];
      _xamDataGrid.SelectedItems.Cells.CopyTo(cellCollection, 0);
      PopulateValues(cellCollection, topValues, lowestRow);

      foreach (Cell selectedCell in _xamDataGrid.SelectedItems.Cells)
      {
        // topValues.Keys passes the set of fields taking part in the fill, so an override of
        // SetCellValue can see the whole operation.
        SetCellValue(selectedCell, topValues.Keys, topValues[selectedCell.Field]);
      }
      _xamDataGrid.ExecuteCommand(DataPresenterCommands.CommitChangesToAllRecords);
    }

    /// <summary>
    /// Override point for cell and field fill-down. The default assigns the value directly.
    /// </summary>
    protected virtual void SetCellValue(Cell selectedCell, ICollection fields, object value)
    {
      selectedCell.Value = value;
    }

    /// <summary>
    /// Override point used by every clear path in ClearContents.
    /// </summary>
    protected virtual void ClearCellValue(Cell selectedCell)
    {
      selectedCell.Value = null;
    }

    /// <summary>
    /// Same idea as FillDownCells, but over every cell of each selected record, so each column gets
    /// its value from the highest selected record. Values are assigned directly and do not go
    /// through SetCellValue.
    /// </summary>
    private void FillDownRecords()
    {
      var topValues = new Hashtable();
      var lowestRow = new Hashtable();

      foreach (DataRecord record in _xamDataGrid.SelectedItems.Records)
      {
        PopulateValues(record.Cells.ToArray(), topValues, lowestRow);
      }

      foreach (DataRecord record in _xamDataGrid.SelectedItems.Records)
      {
        foreach (Cell cell in record.Cells)
        {
          cell.Value = topValues[cell.Field];
        }
      }
      _xamDataGrid.ExecuteCommand(DataPresenterCommands.CommitChangesToAllRecords);
    }

    /// <summary>
    /// Keeps, per field, the smallest ViewableRecords index seen and the value found there. A new
    /// field starts at int.MaxValue, so its first cell always wins. The comparison is strict, so on
    /// equal indexes the earlier cell stays. Example: indexes 5, 2, 7 give lowest 5, then 2, and 7
    /// is ignored.
    /// </summary>
    private void PopulateValues(Cell[] cellCollection, Hashtable topValues, Hashtable lowestRow)
    {
      foreach (Cell selectedCell in cellCollection)
      {
        if (!topValues.Contains(selectedCell.Field))
        {
          topValues.Add(selectedCell.Field, null);
          lowestRow.Add(selectedCell.Field, int.MaxValue);
        }

        if ((int)lowestRow[selectedCell.Field] > _xamDataGrid.ViewableRecords.IndexOf(selectedCell.Record))
        {
          topValues[selectedCell.Field] = selectedCell.Value;
          lowestRow[selectedCell.Field] = _xamDataGrid.ViewableRecords.IndexOf(selectedCell.Record);
        }
      }
    }

    /// <summary>
    /// Records not in ViewableRecords are skipped in both passes, so they neither supply nor
    /// receive a value. The first pass finds the top value per selected field, and the second
    /// writes it through SetCellValue.
    /// </summary>
    private void FillDownFields()
    {
      Hashtable topValues = new Hashtable();
      Hashtable lowestRow = new Hashtable();

      foreach (DataRecord record in _xamDataGrid.Records)
      {
        if (_xamDataGrid.ViewableRecords.IndexOf(record) == -1)
        {
          continue;
        }

        foreach (Field field in _xamDataGrid.SelectedItems.Fields)
        {
          if (!topValues.Contains(record.Cells[field].Field))
          {
            topValues.Add(record.Cells[field].Field, null);
            lowestRow.Add(record.Cells[field].Field, int.MaxValue);
          }

          if ((int)lowestRow[record.Cells[field].Field] > _xamDataGrid.ViewableRecords.IndexOf(record.Cells[field].Record))
          {
            topValues[record.Cells[field].Field] = record.Cells[field].Value;
            lowestRow[record.Cells[field].Field] = _xamDataGrid.ViewableRecords.IndexOf(record.Cells[field].Record);
          }
        }
      }

      foreach (DataRecord record in _xamDataGrid.Records)
      {
        if (_xamDataGrid.ViewableRecords.IndexOf(record) == -1)
        {
          continue;
        }

        foreach (Field field in _xamDataGrid.SelectedItems.Fields)
        {
          SetCellValue(record.Cells[field], topValues.Keys, topValues[record.Cells[field].Field]);
        }
      }
    }

    private void ProcessShiftArrows(KeyEventArgs e)
    {
      // Shift is recorded before the record check, so that pressing Shift on a record with Index
      // -1 still counts.
      if (e.Key == Key.LeftShift || e.Key == Key.RightShift)
      {
        _shiftPressed = true;
      }

      // The selection helpers index RecordManager.Sorted by Record.Index, so records whose Index
      // is -1 are left out.
      if(_xamDataGrid.ActiveCell.Record.Index == -1)
        return;

      if (_shiftPressed && e.Key == Key.Down)
      {
        ProcessShiftDown();
        // Marking the key handled stops the grid's own arrow navigation from also moving the
        // active cell.
        e.Handled = true;
        return;
      }

      if (_shiftPressed && e.Key == Key.Up)
      {
        ProcessShiftUp();
        e.Handled = true;
        return;
      }

      if (_shiftPressed && e.Key == Key.Left)
      {
        ProcessShiftLeft();
        e.Handled = true;
        return;
      }

      if (_shiftPressed && e.Key == Key.Right)
      {
        ProcessShiftRight();
        e.Handled = true;
      }
    }

    /// <summary>
    /// Each Shift+arrow helper passes the sorted records and the active cell's record and field
    /// indexes to the collection. It then pushes the result into the grid through AddRange.
    /// </summary>
    private void ProcessShiftDown()
    {
      _selectedCellsCollection.AddCellsDown(_xamDataGrid.RecordManager.Sorted, _xamDataGrid.ActiveCell.Record.Index, _xamDataGrid.ActiveCell.Field.Index);
      AddRange();
    }

    private void ProcessShiftUp()
    {
      _selectedCellsCollection.AddCellsUp(_xamDataGrid.RecordManager.Sorted, _xamDataGrid.ActiveCell.Record.Index, _xamDataGrid.ActiveCell.Field.Index);
      AddRange();
    }

    private void ProcessShiftRight()
    {
      _selectedCellsCollection.AddCellsRight(_xamDataGrid.RecordManager.Sorted, _xamDataGrid.ActiveCell.Record.Index, _xamDataGrid.ActiveCell.Field.Index);
      AddRange();
    }

    private void ProcessShiftLeft()
    {
      _selectedCellsCollection.AddCellsLeft(_xamDataGrid.RecordManager.Sorted, _xamDataGrid.ActiveCell.Record.Index, _xamDataGrid.ActiveCell.Field.Index);
      AddRange();
    }

    private void ProcessArrowKeys(KeyEventArgs e)
    {
      // GridHelper.ProcessArrowKeys receives the flag by reference. When it returns true, the new
      // active cell is added to the selection.
      if (GridHelper.ProcessArrowKeys(e, _xamDataGrid, ref _validationFailed))
      {
        SelectActiveCell();
      }

      _validationFailed = false;
    }

    private void SelectActiveCell()
    {
      // Returns when there is no active cell or its record has Index -1, which the Sorted lookup
      // cannot use.
      if (_xamDataGrid.ActiveCell == null || _xamDataGrid.ActiveCell.Record.Index == -1)
      {
        return;
      }

      _selectedCellsCollection.AddCell(_xamDataGrid.RecordManager.Sorted, _xamDataGrid.ActiveCell.Record.Index, _xamDataGrid.ActiveCell.Field.Index);
      AddRange();
    }

    private void ProcessEnterKey(KeyEventArgs e)
    {
      if (e.Key != Key.Return)
        return;

      // The commit can raise the validation error handler. The move down and the reselection
      // happen only if that did not set the flag.
      _xamDataGrid.ExecuteCommand(DataPresenterCommands.EndEditModeAndCommitRecord);
      if(!_validationFailed)
      {
        _xamDataGrid.ExecuteCommand(DataPresenterCommands.CellBelow);
        SelectActiveCell();
      }

      // Enter is always marked handled, so the grid's own Enter handling never runs.
      e.Handled = true;
      _validationFailed = false;
    }

    /// <summary>
    /// Outside edit mode, the top-row and numpad digits, the decimal point, period and letters open
    /// the editor. This lets typing into a selected cell begin an edit.
    /// </summary>
    private void ProcessOtherKeys(KeyEventArgs e)
    {
      if (!_xamDataGrid.ActiveCell.IsInEditMode)
      {
        if ((e.Key >= Key.D0 && e.Key <= Key.D9) ||   // D0...D9 are code for 0...9 number keys above the function keys on the keyboard.
             (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) ||
             e.Key == Key.Decimal ||
             e.Key == Key.OemPeriod)
        {
           _xamDataGrid.ExecuteCommand(DataPresenterCommands.StartEditMode);
        }
      }
      // IsInEditMode is read again here, so a digit that already started editing does not issue
      // the command twice.
      if(!_xamDataGrid.ActiveCell.IsInEditMode && e.Key >= Key.A && e.Key <= Key.Z)
      {
        _xamDataGrid.ExecuteCommand(DataPresenterCommands.StartEditMode);
      }

    }

    protected void OnPreviewKeyUp(object sender, KeyEventArgs e)
    {
      // Only the Shift keys matter. Releasing them ends selection extension.
      if (e.Key == Key.LeftShift || e.Key == Key.RightShift)
      {
        _shiftPressed = false;
      }
    }

    protected void XamDataGridOnPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
      if (Utilities.GetAncestorFromType(e.OriginalSource as DependencyObject, typeof(CellValuePresenter), false) is CellValuePresenter cellPresenter)
          {
            // On a record with Index -1, a click without Shift is left entirely to the grid.
            if (cellPresenter.Record.Index == -1 && !_shiftPressed)
            {
                return;
          }

      }

      var button = Utilities.GetAncestorFromType(e.OriginalSource as DependencyObject, typeof(System.Windows.Controls.Button), false) as System.Windows.Controls.Button;
            var menu = Utilities.GetAncestorFromType(e.OriginalSource as DependencyObject, typeof(Menu), false) as Menu;
      var comboEditor = Utilities.GetAncestorFromType(e.OriginalSource as DependencyObject, typeof(XamComboEditor), false) as XamComboEditor;

      // A button is invoked through its automation peer only when at most one cell is selected, so
      // a multi-cell selection is not disturbed.
      if (button != null && _xamDataGrid.SelectedItems.Cells.Count <= 1)
      {
        IInvokeProvider invoker = new ButtonAutomationPeer(button).GetPattern(PatternInterface.Invoke) as IInvokeProvider;
        
        if(invoker != null)
        {
          _bypassMouseMove = true;
          invoker.Invoke();
          return;
        }
      }
            else if (menu != null && _xamDataGrid.SelectedItems.Cells.Count <= 1)
      {
        // Only the first item of the Menu is expanded.
        IExpandCollapseProvider expandCollapser = new MenuItemAutomationPeer(menu.Items[0] as MenuItem).GetPattern(PatternInterface.ExpandCollapse) as IExpandCollapseProvider;

        if (expandCollapser != null)
        {
          expandCollapser.Expand();
          return;
        }
      }
      else if (comboEditor != null)
      {
        comboEditor.IsDropDownOpen = true;
      }
    }

    /// <summary>
    /// A cell in edit mode keeps the click. Otherwise Shift extends the selection, and a plain
    /// click makes the cell active and starts a new selection.
    /// </summary>
    protected void XamDataGridOnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
            if (Utilities.GetAncestorFromType(e.OriginalSource as DependencyObject, typeof(CellValuePresenter), false) is CellValuePresenter cellPresenter &&
                cellPresenter.Record.Index != -1)
            {
        // The cell is looked up through RecordManager.Sorted, using the presenter's record and
        // field indexes.
        if (_xamDataGrid.RecordManager.Sorted[cellPresenter.Record.Index].Cells[cellPresenter.Field.Index].IsInEditMode)
        {
          return;
        }

        if (_shiftPressed)
        {
          _selectedCellsCollection.AddCells(_xamDataGrid.RecordManager.Sorted, cellPresenter.Record.Index, cellPresenter.Field.Index);
        }
        else
        {
          _xamDataGrid.ActiveCell = _xamDataGrid.RecordManager.Sorted[cellPresenter.Record.Index].Cells[cellPresenter.Field.Index];
          _selectedCellsCollection.AddCell(_xamDataGrid.RecordManager.Sorted, cellPresenter.Record.Index, cellPresenter.Field.Index);
        }

        if (!_validationFailed)
        {
          AddRange();
          // Marked handled only when validation has not failed, which suppresses the grid's
          // default click selection.
          e.Handled = true;
        }
        _validationFailed = false;
      }
    }

    /// <summary>
    /// All three selection kinds are cleared first, so afterwards the grid holds only the gathered
    /// cells.
    /// </summary>
    private void AddRange()
    {
      ClearSelected();
      _xamDataGrid.SelectedItems.Cells.AddRange(_selectedCellsCollection.ToArray());
    }

    private void ClearSelected()
    {
      _xamDataGrid.SelectedItems.Records.Clear();
      _xamDataGrid.SelectedItems.Fields.Clear();
      _xamDataGrid.SelectedItems.Cells.Clear();
    }

    protected void XamDataGridOnPreviewMouseMove(object sender, MouseEventArgs e)
    {
      // Dragging is skipped when the bypass flag is set, while editing, or when the left button is
      // up. The flag is cleared in that same branch, so only one move is skipped.
      if (_bypassMouseMove || (_xamDataGrid.ActiveCell != null && _xamDataGrid.ActiveCell.IsInEditMode) ||
          e.LeftButton != MouseButtonState.Pressed)
      {
        _bypassMouseMove = false;
        return;
      }

            if (Utilities.GetAncestorFromType(e.OriginalSource as DependencyObject, typeof(CellValuePresenter), false) is CellValuePresenter cellPresenter &&
          cellPresenter.Record.Index != -1)
      {
                _selectedCellsCollection.AddCells(_xamDataGrid.RecordManager.Sorted, cellPresenter.Record.Index, cellPresenter.Field.Index);
        AddRange();
      }
    }

    protected void XamDataGridOnPreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
    {

            // The data item of the clicked row becomes the active item, or null when the click is
            // outside any row.
            _xamDataGrid.ActiveDataItem = Utilities.GetAncestorFromType(e.OriginalSource as DependencyObject, typeof(DataRecordPresenter), false) is DataRecordPresenter recordPresenter ? recordPresenter.DataRecord.DataItem : null;

            if (Utilities.GetAncestorFromType(e.OriginalSource as DependencyObject, typeof(CellValuePresenter), false) is CellValuePresenter cellPresenter &&
                cellPresenter.Record.Index != -1)
            {
        // If the clicked cell is already part of any selection kind, the selection is kept as it
        // is.
        if (SelectedItemsContainsCell(_xamDataGrid.RecordManager.Sorted[cellPresenter.Record.Index].Cells[cellPresenter.Field.Index]))
          return;

        // Otherwise only this cell is selected, through IsSelected. It is added to the collection,
        // but AddRange is not called.
        ClearSelected();
        _xamDataGrid.ActiveCell = _xamDataGrid.RecordManager.Sorted[cellPresenter.Record.Index].Cells[cellPresenter.Field.Index];
        _xamDataGrid.ActiveCell.IsSelected = true;
        _selectedCellsCollection.AddCell(_xamDataGrid.RecordManager.Sorted, cellPresenter.Record.Index, cellPresenter.Field.Index);
      }
    }

    /// <summary>
    /// Must run before any handler fires, because each handler uses the grid.
    /// </summary>
    protected void SetGrid(XamDataGrid xamDataGrid)
    {
      _xamDataGrid = xamDataGrid;
    }
  }
}
