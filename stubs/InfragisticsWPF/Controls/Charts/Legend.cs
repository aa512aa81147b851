// Stand-in for Infragistics WPF (Infragistics.Controls.Charts.Legend): the chart's legend and its items. Plain.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Controls.Charts
{
    public class Legend : ContentControl
    {
        public Legend()
        {
            Children = new ObservableCollection<UIElement>();
        }

        public ObservableCollection<UIElement> Children { get; private set; }
    }
}
