// Stand-in for Infragistics WPF (Infragistics.Controls.Charts.NumericYAxis). Plain.
namespace Infragistics.Controls.Charts
{
    public class NumericYAxis : NumericAxisBase
    {
    }
}
