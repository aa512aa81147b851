// Stand-in for Infragistics WPF (Infragistics.Controls.Charts.AxisLabelSettings): where an axis puts its labels and
// the room it gives them. Plain.
using System.Windows;

namespace Infragistics.Controls.Charts
{
    public class AxisLabelSettings : DependencyObject
    {
        public AxisLabelsLocation Location { get; set; }

        public double Extent { get; set; }
    }
}
