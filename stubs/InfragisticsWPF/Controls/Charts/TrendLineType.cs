// Stand-in for Infragistics WPF (Infragistics.Controls.Charts.TrendLineType): the trend line a series draws.
namespace Infragistics.Controls.Charts
{
    public enum TrendLineType
    {
        None,
        LinearFit,
        QuarticFit
    }
}
