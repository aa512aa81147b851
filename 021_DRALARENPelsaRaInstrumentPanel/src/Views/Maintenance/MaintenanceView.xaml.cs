/*
 * Loads the XAML and, outside the designer, gives each MaintenanceView a new MaintenanceViewModel
 * of its own as DataContext; in the designer the view model is never created.
 */
using System.Windows.Controls;
using DRALAREN.PelsaRa.InstrumentPanel.Utility;
using DRALAREN.PelsaRa.InstrumentPanel.ViewModels.Maintenance;

namespace DRALAREN.PelsaRa.InstrumentPanel.Views.Maintenance
{
    /// <summary>
    /// Interaction logic for MaintenanceView.xaml
    /// </summary>
    public partial class MaintenanceView : UserControl
    {
        public MaintenanceView()
        {
            InitializeComponent();

            if (DesignerHelper.IsInDesignMode)
            {
                return;
            }

            DataContext = new MaintenanceViewModel();
        }
    }
}
