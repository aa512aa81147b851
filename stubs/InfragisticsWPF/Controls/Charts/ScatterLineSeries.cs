// Stand-in for Infragistics WPF (Infragistics.Controls.Charts.ScatterLineSeries): points joined by lines. Plain.
namespace Infragistics.Controls.Charts
{
    public class ScatterLineSeries : ScatterBase
    {
    }
}
