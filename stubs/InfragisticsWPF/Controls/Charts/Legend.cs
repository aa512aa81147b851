// Stand-in for Infragistics WPF (Infragistics.Controls.Charts.Legend): the legend a chart names. Plain.
using System.Windows.Controls;

namespace Infragistics.Controls.Charts
{
    public class Legend : ContentControl
    {
    }
}
