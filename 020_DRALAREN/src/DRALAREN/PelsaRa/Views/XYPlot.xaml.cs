/*
 * Code-behind for the XY plot that turns its surface chart to a side view and back.
 */
namespace DRALAREN.PelsaRa.Views
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Media3D;

    using Infragistics.Controls.Charts;

    public partial class XYPlot
    {
        public XYPlot()
        {
            InitializeComponent();
        }

        private void OnShowFromSide(object sender, RoutedEventArgs e)
        {
            // Tilts the surface -90 degrees about the X axis to show it edge on.
            surfaceChart.Rotation = new AxisAngleRotation3D(new Vector3D(1, 0, 0), -90);
        }

        private void OnRestore(object sender, RoutedEventArgs e)
        {
            // A zero angle about the same axis returns the chart to its default orientation.
            surfaceChart.Rotation = new AxisAngleRotation3D(new Vector3D(1, 0, 0), 0);
        }
    }
}
