/*
 * Loads the XAML and, outside the designer, gives each DevicesView a new DevicesViewModel of its
 * own as DataContext; in the designer the view model is never created.
 */
using System.Windows.Controls;
using DRALAREN.PelsaRa.InstrumentPanel.Utility;
using DRALAREN.PelsaRa.InstrumentPanel.ViewModels.Devices;

namespace DRALAREN.PelsaRa.InstrumentPanel.Views.Devices
{
    /// <summary>
    /// Interaction logic for DevicesView.xaml
    /// </summary>
    public partial class DevicesView : UserControl
    {
        public DevicesView()
        {
            InitializeComponent();

            if (DesignerHelper.IsInDesignMode)
            {
                return;
            }

            DataContext = new DevicesViewModel();
        }
    }
}
