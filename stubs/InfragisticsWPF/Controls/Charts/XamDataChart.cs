// Stand-in for Infragistics WPF (Infragistics.Controls.Charts.XamDataChart): the chart control with its axes, its
// legend and the click on a series' data item. Plain: it draws nothing, so no click reaches it here.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Controls.Charts
{
    public class XamDataChart : Control
    {
        public static readonly DependencyProperty LegendProperty = DependencyProperty.Register(
            "Legend", typeof(Legend), typeof(XamDataChart), new FrameworkPropertyMetadata(null));

        private readonly ObservableCollection<Axis> _axes = new ObservableCollection<Axis>();

        /// <summary>Raised with the data item under the mouse when a series is clicked.</summary>
        public event EventHandler<DataChartMouseButtonEventArgs> SeriesMouseLeftButtonDown;

        public ObservableCollection<Axis> Axes
        {
            get { return _axes; }
        }

        public Legend Legend
        {
            get { return (Legend)GetValue(LegendProperty); }
            set { SetValue(LegendProperty, value); }
        }
    }
}
