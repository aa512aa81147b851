// Stand-in for Infragistics WPF (Infragistics.Windows.Reporting.ReportSection): one section of a report.
namespace Infragistics.Windows.Reporting
{
    public abstract class ReportSection
    {
    }
}
