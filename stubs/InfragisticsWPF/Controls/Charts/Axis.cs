// Stand-in for Infragistics WPF (Infragistics.Controls.Charts.Axis): the base of the chart's axes. Plain.
using System.Windows.Controls;

namespace Infragistics.Controls.Charts
{
    public abstract class Axis : Control
    {
        public AxisLabelSettings LabelSettings { get; set; }

        public double MajorStrokeThickness { get; set; }
    }
}
