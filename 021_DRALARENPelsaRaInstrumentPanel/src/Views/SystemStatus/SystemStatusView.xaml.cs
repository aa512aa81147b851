/*
 * Loads the XAML and, outside the designer, gives each SystemStatusView a new
 * SystemStatusViewModel of its own as DataContext, so the designer shows the view without creating
 * one.
 */
using System.Windows.Controls;
using DRALAREN.PelsaRa.InstrumentPanel.Utility;
using DRALAREN.PelsaRa.InstrumentPanel.ViewModels.SystemStatus;

namespace DRALAREN.PelsaRa.InstrumentPanel.Views.SystemStatus
{
    /// <summary>
    /// Interaction logic for SystemStatusView.xaml
    /// </summary>
    public partial class SystemStatusView : UserControl
    {
        public SystemStatusView()
        {
            InitializeComponent();

            if (DesignerHelper.IsInDesignMode)
            {
                return;
            }

            DataContext = new SystemStatusViewModel();
        }
    }
}
