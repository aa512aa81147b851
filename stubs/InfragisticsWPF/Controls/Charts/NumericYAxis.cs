// Stand-in for Infragistics WPF (Infragistics.Controls.Charts.NumericYAxis): a vertical value axis.
namespace Infragistics.Controls.Charts
{
    public class NumericYAxis : Axis
    {
    }
}
