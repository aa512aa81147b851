// Stand-in for Infragistics WPF (Infragistics.Controls.Charts.DataChartMouseButtonEventArgs): a click on a series,
// with the data item under the mouse.
using System;

namespace Infragistics.Controls.Charts
{
    public class DataChartMouseButtonEventArgs : EventArgs
    {
        public DataChartMouseButtonEventArgs(object item)
        {
            Item = item;
        }

        public object Item { get; private set; }
    }
}
