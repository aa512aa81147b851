// Stand-in for Infragistics WPF (Infragistics.Windows.Reporting.ReportSettings): a report's print settings.
namespace Infragistics.Windows.Reporting
{
    public class ReportSettings
    {
        public HorizontalPaginationMode HorizontalPaginationMode { get; set; }
    }
}
