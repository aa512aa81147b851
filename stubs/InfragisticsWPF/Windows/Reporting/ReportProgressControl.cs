// Stand-in for Infragistics WPF (Infragistics.Windows.Reporting.ReportProgressControl): the control that shows the
// progress of the report it is given. Plain.
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Windows.Reporting
{
    public class ReportProgressControl : Control
    {
        public static readonly DependencyProperty ReportProperty = DependencyProperty.Register(
            "Report", typeof(Report), typeof(ReportProgressControl), new FrameworkPropertyMetadata(null));

        public Report Report
        {
            get { return (Report)GetValue(ReportProperty); }
            set { SetValue(ReportProperty, value); }
        }
    }
}
