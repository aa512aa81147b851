/*
 * Code-behind that creates an AutoSamplerViewModel and answers two of its interaction requests.
 * The tray fit moves the tray view so that its tubes start at the view's corner. The UI request
 * shows a device-supplied user control in ExternalDeviceGrid in place of GenericDeviceGrid. A
 * missing context or control switches back to the generic grid. In design mode, no view model is
 * created.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using DRALAREN.PelsaRa.InstrumentPanel.Interactivity;
using DRALAREN.PelsaRa.InstrumentPanel.Utility;
using DRALAREN.PelsaRa.InstrumentPanel.ViewModels.Devices;

namespace DRALAREN.PelsaRa.InstrumentPanel.Views.Devices
{
    /// <summary>
    /// Interaction logic for AutoSamplerView.xaml
    /// </summary>
    public partial class AutoSamplerView : UserControl
    {
        public AutoSamplerView()
        {
            InitializeComponent();

            if (DesignerHelper.IsInDesignMode)
            {
                return;
            }

            DataContext = new AutoSamplerViewModel();
            ((AutoSamplerViewModel)DataContext).DisplayUiComponentRequest.Raised += EnableUiRequest;
            ((AutoSamplerViewModel)DataContext).Probe.FitTrayViewRequest.Raised += FitTrayView;
        }

        /// <summary>
        /// Fits the tray to its view: the tubes stand at their tray coordinates, so the tray is moved to
        /// start at the view's corner, and the view box scales its width and height to the view.
        /// </summary>
        private void FitTrayView(object sender, InteractionRequestedEventArgs e)
        {
            var tubes = ((AutoSamplerViewModel)DataContext).Probe.Tubes.Select(x => x.Tube).ToList();
            // DefaultIfEmpty makes both minimums 0 when there are no tubes, so no shift is
            // applied. Example: tubes at X 10 and X 30, each with radius 4, give a minimum of 6
            // and a shift of -6.
            TrayView.RenderTransform = new TranslateTransform(-tubes.Select(t => t.X - t.Radius).DefaultIfEmpty().Min(),
                                                              -tubes.Select(t => t.Y - t.Radius).DefaultIfEmpty().Min());
        }

        public void EnableUiRequest(object sender, InteractionRequestedEventArgs e)
        {
            // The as cast yields null for any other context type, and that is handled like a
            // missing control.
            DisplayUiComponent uiComponentNotification = e.Context as DisplayUiComponent;

            if (uiComponentNotification == null || uiComponentNotification.GetMainUserControl() == null)
            {
                ResetExternalGrid();
                return;
            }

            UserControl mainControl = uiComponentNotification.GetMainUserControl();

            // A control that is already shown is left alone. Adding it again would throw, since a
            // WPF element can have only one parent.
            if (ExternalDeviceGrid.Children.Contains(mainControl))
            {
                return;
            }
            else if(ExternalDeviceGrid.Children.Count > 0)
            {
                // Only one external control is shown at a time; any earlier one is removed first.
                RemoveExistingUi();
            }

            ExternalDeviceGrid.Children.Add(mainControl);

            ExternalDeviceGridVisible(true);

        }

        private void RemoveExistingUi()
        {
            ExternalDeviceGrid.Children.Clear();
        }

        private void ResetExternalGrid()
        {
            ExternalDeviceGridVisible(false);
            RemoveExistingUi();
        }

        private void ExternalDeviceGridVisible(bool displayExtensionUi)
        {
            // The two grids always get opposite visibility, so exactly one of them is shown.
            Visibility systemVis     = displayExtensionUi ? Visibility.Collapsed : Visibility.Visible;
            Visibility extensionVis  = displayExtensionUi ? Visibility.Visible   : Visibility.Collapsed;

            GenericDeviceGrid.Visibility  = systemVis;
            ExternalDeviceGrid.Visibility = extensionVis;

        }
    }
}
