/*
 * Code-behind for a control that lays bordered items out in a wrap panel inside a scroll viewer.
 * The owning view clears it, adds items and resizes it.
 */
using System;
using System.Windows;
using System.Windows.Controls;


namespace Reporter.ReporterCalibration.Views
{
    public partial class MultiCalibrationView : UserControl
    {
        public MultiCalibrationView()
        {
            InitializeComponent();
        }

        public void RemoveAllMultiViewItems()
        {
            MultiViewWrapPanel.Children.Clear();
        }

        public void AddItemToMultiView(Border border)
        {
            MultiViewWrapPanel.Children.Add(border);
        }

        public void SetSize(double calibPanelHeaderHeight, double width, double height)
        {
            Width = Math.Max(0, width);
            // The scroll viewer gets the height left after the header and 18 more units, clamped
            // at zero. For example, height 600 with header 40 gives 542.
            MutliCalibScrollViewer.Height = Math.Max(0, height - calibPanelHeaderHeight - 18);
            MultiViewWrapPanel.MaxWidth = Math.Max(0, width);
        }
    }
}
