// Stand-in for Infragistics WPF (Infragistics.Windows.Reporting.Report): a report of sections, printed
// through the print dialog one page per section, each visual as it is laid out.
using System.Collections.Generic;
using System.Windows.Controls;

namespace Infragistics.Windows.Reporting
{
    public class Report
    {
        public Report()
        {
            Sections = new List<ReportSection>();
            ReportSettings = new ReportSettings();
        }

        public List<ReportSection> Sections { get; private set; }

        public ReportSettings ReportSettings { get; private set; }

        public void Print()
        {
            var printDialog = new PrintDialog();
            if (printDialog.ShowDialog() != true)
            {
                return;
            }

            foreach (var section in Sections)
            {
                var visualSection = section as EmbeddedVisualReportSection;
                if (visualSection != null && visualSection.SourceVisual != null)
                {
                    printDialog.PrintVisual(visualSection.SourceVisual, "Report");
                }
            }
        }
    }
}
