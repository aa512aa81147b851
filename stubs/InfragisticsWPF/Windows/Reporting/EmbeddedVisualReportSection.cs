// Stand-in for Infragistics WPF (Infragistics.Windows.Reporting.EmbeddedVisualReportSection): a report
// section that prints one visual.
using System.Windows.Media;

namespace Infragistics.Windows.Reporting
{
    public class EmbeddedVisualReportSection : ReportSection
    {
        public EmbeddedVisualReportSection(Visual sourceVisual)
        {
            SourceVisual = sourceVisual;
        }

        public Visual SourceVisual { get; private set; }
    }
}
