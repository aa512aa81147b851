// Stand-in for Infragistics WPF (Infragistics.Controls.Charts.AxisLabelSettings): where an axis puts its labels.
namespace Infragistics.Controls.Charts
{
    public class AxisLabelSettings
    {
        public AxisLabelsLocation Location { get; set; }
    }
}
