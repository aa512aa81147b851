// Stand-in for Infragistics WPF (Infragistics.Controls.Charts.Axis): the base of the chart's axes, with its label
// template, label settings and the stroke of its major grid lines. Plain.
using System.Windows.Controls;
using System.Windows.Media;

namespace Infragistics.Controls.Charts
{
    public abstract class Axis : Control
    {
        public object Label { get; set; }

        public AxisLabelSettings LabelSettings { get; set; }

        public double MajorStrokeThickness { get; set; }

        public Brush MajorStroke { get; set; }
    }
}
