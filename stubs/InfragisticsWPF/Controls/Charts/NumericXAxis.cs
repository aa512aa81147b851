// Stand-in for Infragistics WPF (Infragistics.Controls.Charts.NumericXAxis). Plain.
namespace Infragistics.Controls.Charts
{
    public class NumericXAxis : NumericAxisBase
    {
    }
}
