// Stand-in for Infragistics WPF (Infragistics.Controls.Charts.Axis): the base of the chart's axes, with its label
// template and label settings. Plain.
using System.Windows.Controls;

namespace Infragistics.Controls.Charts
{
    public abstract class Axis : Control
    {
        public object Label { get; set; }

        public AxisLabelSettings LabelSettings { get; set; }

        public double MajorStrokeThickness { get; set; }
    }
}
