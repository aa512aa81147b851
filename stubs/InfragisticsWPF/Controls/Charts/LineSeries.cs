// Stand-in for Infragistics WPF (Infragistics.Controls.Charts.LineSeries).
namespace Infragistics.Controls.Charts
{
    public class LineSeries : HorizontalAnchoredCategorySeries
    {
    }
}
