// Stand-in for Infragistics WPF (Infragistics.Controls.Charts.ScatterSeries): points only. Plain.
namespace Infragistics.Controls.Charts
{
    public class ScatterSeries : ScatterBase
    {
    }
}
