// Stand-in for Infragistics WPF (Infragistics.Windows.Reporting.ReportSettings). Plain.
namespace Infragistics.Windows.Reporting
{
    public class ReportSettings
    {
        public HorizontalPaginationMode HorizontalPaginationMode { get; set; }
    }
}
