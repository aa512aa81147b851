using System.Windows;
using DRALAREN.PelsaRa.InstrumentPanel.ViewModels.Maintenance;

namespace DRALAREN.PelsaRa.InstrumentPanel.Views.Maintenance
{
    /// <summary>
    /// Asks for a custom maintenance reminder: its component, description, alert value and warning
    /// value, checked by CustomMaintenanceViewModel. OK closes it only when every field is valid.
    /// </summary>
    public partial class MaintenanceDialog : Window
    {
        private readonly CustomMaintenanceViewModel _viewModel = new CustomMaintenanceViewModel();

        public MaintenanceDialog()
        {
            InitializeComponent();
            DataContext = _viewModel;
        }

        public string Component
        {
            get { return _viewModel.Component; }
        }

        public string Description
        {
            get { return _viewModel.Description; }
        }

        public int AlertValue
        {
            get { return _viewModel.AlertValue; }
        }

        public int AlertWarningValue
        {
            get { return _viewModel.AlertWarningValue; }
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (string field in new[] { "Component", "Description", "AlertValue", "AlertWarningValue" })
            {
                if (_viewModel[field] != null)
                {
                    return;
                }
            }

            DialogResult = true;
        }
    }
}
