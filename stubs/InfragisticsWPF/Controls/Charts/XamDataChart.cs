// Stand-in for Infragistics WPF (Infragistics.Controls.Charts.XamDataChart): the data chart with its axes,
// series, zoom bars and zoom window. Plain: the window is the relative rectangle (0,0,1,1 at full view),
// and ResetZoom returns it there, raising ActualWindowRectChanged.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Controls.Charts
{
    public class XamDataChart : Control
    {
        private static readonly Rect FullView = new Rect(0, 0, 1, 1);

        public XamDataChart()
        {
            Axes = new ObservableCollection<Axis>();
            Series = new ObservableCollection<Series>();
            HorizontalZoombar = new XamZoombar();
            VerticalZoombar = new XamZoombar();
            ActualWindowRect = FullView;
        }

        public event EventHandler<RectChangedEventArgs> ActualWindowRectChanged;

        public ObservableCollection<Axis> Axes { get; set; }

        public ObservableCollection<Series> Series { get; set; }

        public bool HorizontalZoomable { get; set; }

        public bool VerticalZoomable { get; set; }

        public Visibility HorizontalZoombarVisibility { get; set; }

        public Visibility VerticalZoombarVisibility { get; set; }

        public XamZoombar HorizontalZoombar { get; private set; }

        public XamZoombar VerticalZoombar { get; private set; }

        public Rect ActualWindowRect { get; private set; }

        public void ResetZoom()
        {
            var oldRect = ActualWindowRect;
            ActualWindowRect = FullView;
            if (oldRect != FullView && ActualWindowRectChanged != null)
            {
                ActualWindowRectChanged(this, new RectChangedEventArgs(oldRect, FullView));
            }
        }
    }
}
