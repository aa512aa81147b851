// Stand-in for Infragistics WPF (Infragistics.Controls.Charts.XamDataChart): the chart control with its axes,
// series, legend, zoom bars and zoom window, and the click on a series' data item. Plain: it draws nothing, so no
// click reaches it here; the window is the relative rectangle (0,0,1,1 at full view), and ResetZoom returns it
// there, raising ActualWindowRectChanged.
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

        private static readonly Rect FullView = new Rect(0, 0, 1, 1);

        private readonly ObservableCollection<Axis> _axes = new ObservableCollection<Axis>();
        private readonly ObservableCollection<Series> _series = new ObservableCollection<Series>();

        public XamDataChart()
        {
            HorizontalZoombar = new XamZoombar();
            VerticalZoombar = new XamZoombar();
            ActualWindowRect = FullView;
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

        public bool HorizontalZoomable { get; set; }

        public bool VerticalZoomable { get; set; }

        public Visibility HorizontalZoombarVisibility { get; set; }

        public Visibility VerticalZoombarVisibility { get; set; }

        public XamZoombar HorizontalZoombar { get; private set; }

        public XamZoombar VerticalZoombar { get; private set; }

        public Rect ActualWindowRect { get; private set; }

        /// <summary>
        /// Shows the whole chart again.
        /// </summary>
        public void ResetZoom()
        {
            Rect oldRect = ActualWindowRect;
            ActualWindowRect = FullView;
            if (oldRect != FullView && ActualWindowRectChanged != null)
            {
                ActualWindowRectChanged(this, new RectChangedEventArgs(oldRect, FullView));
            }
        }
    }
}
