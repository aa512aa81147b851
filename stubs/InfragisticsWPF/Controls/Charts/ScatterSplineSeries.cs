// Stand-in for Infragistics WPF (Infragistics.Controls.Charts.ScatterSplineSeries): points joined by a smooth
// curve. Plain.
namespace Infragistics.Controls.Charts
{
    public class ScatterSplineSeries : ScatterBase
    {
    }
}
