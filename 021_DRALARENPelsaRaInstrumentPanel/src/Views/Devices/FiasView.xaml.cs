/*
 * Loads the XAML and, outside the designer, gives each FiasView a new FiasViewModel of its own as
 * DataContext; in the designer the view model is never created.
 */
using System.Windows.Controls;
using DRALAREN.PelsaRa.InstrumentPanel.Utility;
using DRALAREN.PelsaRa.InstrumentPanel.ViewModels.Devices;

namespace DRALAREN.PelsaRa.InstrumentPanel.Views.Devices
{
    /// <summary>
    /// Interaction logic for FiasView.xaml
    /// </summary>
    public partial class FiasView : UserControl
    {
        public FiasView()
        {
            InitializeComponent();

            if (DesignerHelper.IsInDesignMode)
            {
                return;
            }

            DataContext = new FiasViewModel();
        }
    }
}
