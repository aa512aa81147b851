/*
 * Loads the XAML and, outside the designer, gives each DiagnosticsView a new DiagnosticsViewModel
 * of its own as DataContext; in the designer the view model is never created.
 */
using System.Windows.Controls;
using DRALAREN.PelsaRa.InstrumentPanel.Utility;
using DRALAREN.PelsaRa.InstrumentPanel.ViewModels.Diagnostics;

namespace DRALAREN.PelsaRa.InstrumentPanel.Views.Diagnostics
{
    /// <summary>
    /// Interaction logic for DiagnosticsView.xaml
    /// </summary>
    public partial class DiagnosticsView : UserControl
    {
        public DiagnosticsView()
        {
            InitializeComponent();

            if (DesignerHelper.IsInDesignMode)
            {
                return;
            }

            DataContext = new DiagnosticsViewModel();
        }
    }
}
