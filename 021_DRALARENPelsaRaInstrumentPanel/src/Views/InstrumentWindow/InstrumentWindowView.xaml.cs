/*
 * Loads the XAML and, outside the designer, gives each InstrumentWindowView a new
 * InstrumentWindowViewModel of its own as DataContext, so the designer shows the view without ever
 * creating one.
 */
using System.Windows.Controls;
using DRALAREN.PelsaRa.InstrumentPanel.Utility;
using DRALAREN.PelsaRa.InstrumentPanel.ViewModels.InstrumentWindow;

namespace DRALAREN.PelsaRa.InstrumentPanel.Views.InstrumentWindow
{
    /// <summary>
    /// Interaction logic for InstrumentWindowView.xaml
    /// </summary>
    public partial class InstrumentWindowView : UserControl
    {
        public InstrumentWindowView()
        {
            InitializeComponent();

            if (DesignerHelper.IsInDesignMode)
            {
                return;
            }

            DataContext = new InstrumentWindowViewModel();
        }
    }
}
