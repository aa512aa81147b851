// Stand-in for Infragistics WPF (Infragistics.Controls.Charts.MarkerType): the marker a series draws at each point.
namespace Infragistics.Controls.Charts
{
    public enum MarkerType
    {
        None,
        Circle,
        Triangle,
        Diamond
    }
}
