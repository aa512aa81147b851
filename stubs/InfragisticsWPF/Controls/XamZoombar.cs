// Stand-in for Infragistics WPF (Infragistics.Controls.XamZoombar): a chart's zoom bar. Plain.
using System.Windows.Controls;

namespace Infragistics.Controls
{
    public class XamZoombar : Control
    {
    }
}
