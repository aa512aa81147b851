// Stand-in for Infragistics WPF (Infragistics.Controls.Charts.MarkerSeries): a series with point markers. Plain.
namespace Infragistics.Controls.Charts
{
    public abstract class MarkerSeries : Series
    {
        public MarkerType MarkerType { get; set; }
    }
}
