// Stand-in for Infragistics WPF (Infragistics.Controls.Charts.AxisLabelSettings): the room an axis gives its
// labels. Plain.
using System.Windows;

namespace Infragistics.Controls.Charts
{
    public class AxisLabelSettings : DependencyObject
    {
        public double Extent { get; set; }
    }
}
