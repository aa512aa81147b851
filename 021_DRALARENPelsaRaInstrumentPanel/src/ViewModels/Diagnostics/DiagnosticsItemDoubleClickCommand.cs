/*
 * Opens a modal details window for a diagnostics grid row when the row is double-clicked.
 */
using System.Windows.Input;
using DRALAREN.PelsaRa.InstrumentPanel.Views.Diagnostics;

namespace DRALAREN.PelsaRa.InstrumentPanel.ViewModels.Diagnostics
{
    public class DiagnosticsItemDoubleClickCommand : ICommand
    {
        public bool CanExecute(object parameter)
        {
            return true;
        }

        public event System.EventHandler CanExecuteChanged;


        public void Execute(object parameter)
        {
            if (parameter != null)
            {
                // The parameter is used as a grid cell area, and the view model bound to its
                // record is handed to the details window.
                var detailsWindow = new DiagnosticDetailsView((parameter as Infragistics.Windows.DataPresenter.DataRecordCellArea).Record.DataItem as InstrumentDiagnosticsItemViewModel);

                // ShowDialog blocks until the details window closes.
                detailsWindow.ShowDialog();
            }
        }
    }
}
