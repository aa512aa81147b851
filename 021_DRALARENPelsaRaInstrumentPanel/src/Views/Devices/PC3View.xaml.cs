/*
 * Code-behind that gives the view a PC3ViewModel built on the located PC3 service. In design mode
 * it stops after InitializeComponent, so the service is never touched there.
 */
using System.Windows.Controls;
using DRALAREN.PelsaRa.InstrumentPanel.Utility;
using DRALAREN.PelsaRa.ElanServices;
using DRALAREN.PelsaRa.InstrumentPanel.ViewModels.Devices;

namespace DRALAREN.PelsaRa.InstrumentPanel.Views.Devices
{
    /// <summary>
    /// Interaction logic for PC3View.xaml
    /// </summary>
    public partial class PC3View : UserControl
    {
        public PC3View()
        {
            InitializeComponent();

            if (DesignerHelper.IsInDesignMode)
            {
                return;
            }

            DataContext = new PC3ViewModel(ServiceLocator.PC3Service);
        }
    }
}
