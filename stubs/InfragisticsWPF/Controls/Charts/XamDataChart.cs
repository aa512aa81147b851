// Stand-in for Infragistics WPF (Infragistics.Controls.Charts.XamDataChart): the chart control with its axes,
// series, legend, zoom bars and zoom window (normalized, 0..1 on each side), and the click on a series' data item.
// Plain: it draws nothing, so no click reaches it here.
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
        private readonly ObservableCollection<Series> _series = new ObservableCollection<Series>();
        private Rect _actualWindowRect = new Rect(0, 0, 1, 1);

        public XamDataChart()
        {
            VerticalZoombar = new Control();
            HorizontalZoombar = new Control();
        }

        /// <summary>Raised with the data item under the mouse when a series is clicked.</summary>
        public event EventHandler<DataChartMouseButtonEventArgs> SeriesMouseLeftButtonDown;

        public event RectChangedEventHandler ActualWindowRectChanged;

        public ObservableCollection<Axis> Axes
        {
            get { return _axes; }
        }

        public ObservableCollection<Series> Series
        {
            get { return _series; }
        }

        public Legend Legend
        {
            get { return (Legend)GetValue(LegendProperty); }
            set { SetValue(LegendProperty, value); }
        }

        public Control VerticalZoombar { get; private set; }

        public Control HorizontalZoombar { get; private set; }

        public Rect ActualWindowRect
        {
            get { return _actualWindowRect; }
        }

        /// <summary>
        /// Shows the whole chart again.
        /// </summary>
        public void ResetZoom()
        {
            Rect old = _actualWindowRect;
            _actualWindowRect = new Rect(0, 0, 1, 1);
            if (old != _actualWindowRect && ActualWindowRectChanged != null)
            {
                ActualWindowRectChanged(this, new RectChangedEventArgs(old, _actualWindowRect));
            }
        }
    }
}
