// Stand-in for Infragistics WPF (Infragistics.Windows.Reporting.Report, assembly InfragisticsWPF4.Reporting.v12.2):
// a report of sections, printed one visual a section through WPF's PrintDialog, each on one page (no pagination).
// A visual that stands in no window is laid out to the page first.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Infragistics.Windows.Reporting
{
    public class Report
    {
        public Report()
        {
            Sections = new Collection<ReportSection>();
            ReportSettings = new ReportSettings();
        }

        public Collection<ReportSection> Sections { get; private set; }

        public ReportSettings ReportSettings { get; private set; }

        public void Print()
        {
            Print(true, true);
        }

        public void Print(bool showPrintDialog, bool showProgressDialog)
        {
            PrintDialog dialog = new PrintDialog();
            if (showPrintDialog && dialog.ShowDialog() != true)
            {
                return;
            }

            foreach (ReportSection section in Sections)
            {
                UIElement element = section.Visual as UIElement;
                if (element != null && VisualTreeHelper.GetParent(element) == null)
                {
                    element.Measure(new Size(dialog.PrintableAreaWidth, dialog.PrintableAreaHeight));
                    element.Arrange(new Rect(element.DesiredSize));
                }

                dialog.PrintVisual(section.Visual, "Report");
            }
        }
    }
}
