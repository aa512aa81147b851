// Stand-in for Infragistics WPF (Infragistics.Controls.Charts.NumericYAxis): a chart's numeric Y axis. Plain.
namespace Infragistics.Controls.Charts
{
    public class NumericYAxis : NumericAxisBase
    {
    }
}
