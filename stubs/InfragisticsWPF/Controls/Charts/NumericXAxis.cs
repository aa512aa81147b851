// Stand-in for Infragistics WPF (Infragistics.Controls.Charts.NumericXAxis): a chart's numeric X axis. Plain.
namespace Infragistics.Controls.Charts
{
    public class NumericXAxis : NumericAxisBase
    {
    }
}
