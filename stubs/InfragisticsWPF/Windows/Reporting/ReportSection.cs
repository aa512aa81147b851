// Stand-in for Infragistics WPF (Infragistics.Windows.Reporting.ReportSection): one section of a report, the visual
// it prints.
using System.Windows.Media;

namespace Infragistics.Windows.Reporting
{
    public abstract class ReportSection
    {
        public abstract Visual Visual { get; }
    }
}
