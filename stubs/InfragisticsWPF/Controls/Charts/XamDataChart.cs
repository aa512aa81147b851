// Stand-in for Infragistics WPF (Infragistics.Controls.Charts.XamDataChart): the chart's axes, series,
// legend, zoom bars and zoom window (normalized, 0..1 on each side). Plain: it draws nothing.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Controls.Charts
{
    public class XamDataChart : Control
    {
        private Rect _actualWindowRect = new Rect(0, 0, 1, 1);

        public XamDataChart()
        {
            Axes = new ObservableCollection<Axis>();
            Series = new ObservableCollection<Series>();
            VerticalZoombar = new Control();
            HorizontalZoombar = new Control();
        }

        public event RectChangedEventHandler ActualWindowRectChanged;

        public ObservableCollection<Axis> Axes { get; private set; }

        public ObservableCollection<Series> Series { get; private set; }

        public Legend Legend { get; set; }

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
