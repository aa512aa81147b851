/*
 * Code-behind for the calibration view, which switches between one detailed calibration and a grid
 * of small calibration tiles under a shared header. The owner calls SetupSingleCalibView to pick
 * the mode, then AddMutliViewItem once per tile in multi mode, and SetSize to lay out. Each mode
 * switch also tells the header which element to print.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Infragistics.Controls;
using Reporter.ReporterCalibration.ViewModels;

namespace Reporter.ReporterCalibration.Views
{
    public partial class ReporterCalibrationView : UserControl
    {
        public ReporterCalibrationView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// These are the single chart's zoom bars and reset control. They are passed to the header
        /// as elements to hide when the single view is printed.
        /// </summary>
        private List<Visual> CreateListUiElementsHiddenOnPrint()
        {
            return new List<Visual>
            {
                SingleCalibView.CalibrationChart.VerticalZoombar,
                SingleCalibView.CalibrationChart.HorizontalZoombar,
                SingleCalibView.ResetZoombars
            };
        }

        public void ShowHeader(bool displayHeader)
        {
            HeaderView.Visibility = displayHeader ? Visibility.Visible : Visibility.Collapsed;
        }

        public void SetSize(int width, int height)
        {
            Width = Math.Max(0, width);
            Height = Math.Max(0, height);
            double headerHeight = HeaderView.ActualHeight;
            // The chart takes 70% of the height below the header. For example, (800 - 50) * 0.7 =
            // 525. ActualHeight reflects the header's last layout pass.
            SingleCalibView.CalibrationChart.Height = Math.Max(0, height - headerHeight) * 0.7;
            SingleCalibView.SingleViewPanelScrollViewer.Height = Math.Max(0, height - headerHeight - 3);
            HeaderView.Width = Math.Max(0, width);
            MultiCalibView.SetSize(headerHeight, width, height);
        }

        /// <summary>
        /// Multi items stay in the panel here, and the single view's visibility is left unchanged.
        /// </summary>
        public void ClearView()
        {
            SingleCalibView.ClearView();
            MultiCalibView.Visibility = Visibility.Collapsed;
            HeaderView.SetFullSizeButtonEnableColor(false);
        }

        public void SetupSingleCalibView(bool displaySingleCalibView)
        {
            SingleCalibView.Visibility = displaySingleCalibView ? Visibility.Visible : Visibility.Collapsed;
            MultiCalibView.Visibility = displaySingleCalibView ? Visibility.Collapsed : Visibility.Visible;
            // Switching to multi mode empties the wrap panel, so tiles must be added after this
            // call. The panel then becomes the print target, with nothing hidden.
            if (displaySingleCalibView == false)
            {
                MultiCalibView.RemoveAllMultiViewItems();
                HeaderView.SetPrintView(MultiCalibView.MultiViewWrapPanel, null);
            }
            else
            {
                HeaderView.SetPrintView(SingleCalibView.CalibrationInfo, CreateListUiElementsHiddenOnPrint());
            }
        }

        public void AddMutliViewItem(ReporterCalibrationViewModel calibrationViewModel, double concentrationAxisInterval,
            double intensityAxisInterval)
        {
            // Each tile is a new single view bound to its own view model. It uses the axis
            // intervals passed in and sits in a fixed 270 by 355 bordered tile.
            SingleCalibrationView singleCalibView = new SingleCalibrationView { DataContext = calibrationViewModel};
            singleCalibView.PrepareViewAsMultiItem(concentrationAxisInterval, intensityAxisInterval);
            Border border = new Border
            {
                BorderBrush = Brushes.LightGray,
                BorderThickness = new Thickness(1),
                Margin = new Thickness(10),
                Height = 355,
                Width = 270,
                Child = singleCalibView
            };
            MultiCalibView.AddItemToMultiView(border);
        }

        public void AttachController(ReporterController reporterController)
        {
            // Only the header and the main single view get the controller. Tiles built in
            // AddMutliViewItem are not attached.
            HeaderView.AttachController(reporterController);
            SingleCalibView.AttachController(reporterController);
        }

    }
}
