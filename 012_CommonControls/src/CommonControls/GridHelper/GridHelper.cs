namespace CommonControls.GridHelper
{
    using System.Windows.Input;
    using Infragistics.Windows.DataPresenter;

    public static class GridHelper
    {
        /// <summary>
        /// Moves the active cell with the arrow keys, committing the edit first. Left and Right are
        /// left to the editor while a cell is edited. validationFailed refers to the caller's flag,
        /// which the grid's validation error handler sets during the commit; the cell then stays.
        /// True when the active cell moved.
        /// </summary>
        public static bool ProcessArrowKeys(KeyEventArgs e, XamDataGrid xamDataGrid, ref bool validationFailed)
        {
            RoutedCommand command;
            switch (e.Key)
            {
                case Key.Up:
                    command = DataPresenterCommands.CellAbove;
                    break;
                case Key.Down:
                    command = DataPresenterCommands.CellBelow;
                    break;
                case Key.Left:
                    command = DataPresenterCommands.CellLeft;
                    break;
                case Key.Right:
                    command = DataPresenterCommands.CellRight;
                    break;
                default:
                    return false;
            }

            if (xamDataGrid.ActiveCell.IsInEditMode && (e.Key == Key.Left || e.Key == Key.Right))
            {
                return false;
            }

            xamDataGrid.ExecuteCommand(DataPresenterCommands.EndEditModeAndCommitRecord);
            e.Handled = true;
            if (validationFailed)
            {
                return false;
            }

            xamDataGrid.ExecuteCommand(command);
            return true;
        }
    }
}
