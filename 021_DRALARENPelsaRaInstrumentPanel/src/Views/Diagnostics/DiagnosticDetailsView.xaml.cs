/*
 * Shows a diagnostics item's default step value in a numeric input, and on button click writes the
 * entered value back to the view model and closes the window.
 */
using System.Windows;
using DRALAREN.PelsaRa.InstrumentPanel.ViewModels.Diagnostics;

namespace DRALAREN.PelsaRa.InstrumentPanel.Views.Diagnostics
{
    /// <summary>
    /// Interaction logic for DiagnosticDetailsView.xaml
    /// </summary>
    public partial class DiagnosticDetailsView
    {
        private InstrumentDiagnosticsItemViewModel _diagnosticViewModel;
        public DiagnosticDetailsView()
        {
            InitializeComponent();
        }

        public DiagnosticDetailsView(InstrumentDiagnosticsItemViewModel viewModel)
        {
            InitializeComponent();
            _diagnosticViewModel = viewModel;
            DataContext = viewModel;

            // The input starts from the item's stored step value, which goes back to the view
            // model only in Button_Click.
            numInputStepValue.Value = viewModel.DiagnosticsItem.DefaultStepValue;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // An empty input leaves the window open and the view model unchanged.
            if(numInputStepValue.Value != null)
            {
                _diagnosticViewModel.DefaultStepValue = (double)numInputStepValue.Value;
                this.Close();
            }
            
        }
    }
}
