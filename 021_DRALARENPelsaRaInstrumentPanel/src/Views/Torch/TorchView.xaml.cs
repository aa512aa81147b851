/*
 * Loads the XAML and, outside the designer, binds a new TorchViewModel and runs its
 * ViewLoadedCommand whenever the control raises Loaded.
 */
using System.Windows.Controls;
using DRALAREN.PelsaRa.InstrumentPanel.Utility;
using DRALAREN.PelsaRa.InstrumentPanel.ViewModels.Torch;

namespace DRALAREN.PelsaRa.InstrumentPanel.Views.Torch
{
    /// <summary>
    /// Interaction logic for TorchView.xaml
    /// </summary>
    public partial class TorchView : UserControl
    {
        public TorchView()
        {
            InitializeComponent();

            if (DesignerHelper.IsInDesignMode)
            {
                return;
            }

            TorchViewModel viewModel = new TorchViewModel();
            DataContext = viewModel;
            // WPF can raise Loaded again when the control re-enters the visual tree, so the
            // command may run more than once.
            Loaded += (sender, e) => viewModel.ViewLoadedCommand.Execute();
        }
    }
}
