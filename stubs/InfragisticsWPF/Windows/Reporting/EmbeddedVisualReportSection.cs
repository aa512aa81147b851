// Stand-in for Infragistics WPF (Infragistics.Windows.Reporting.EmbeddedVisualReportSection): a report section that
// prints a visual as it is.
using System.Windows.Media;

namespace Infragistics.Windows.Reporting
{
    public class EmbeddedVisualReportSection : ReportSection
    {
        private readonly Visual _visual;

        public EmbeddedVisualReportSection(Visual visual)
        {
            _visual = visual;
        }

        public override Visual Visual
        {
            get { return _visual; }
        }
    }
}
