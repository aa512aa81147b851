// Stand-in for Infragistics WPF (Infragistics.Controls.Charts.Axis): base of the chart's axes.
using System.Windows.Controls;

namespace Infragistics.Controls.Charts
{
    public abstract class Axis : Control
    {
        public AxisLabelSettings LabelSettings { get; set; }

        public double MajorStrokeThickness { get; set; }
    }
}
