// Stand-in for Infragistics WPF (Infragistics.Controls.Charts.AxisLabelsLocation).
namespace Infragistics.Controls.Charts
{
    public enum AxisLabelsLocation
    {
        OutsideLeft,
        OutsideRight
    }
}
