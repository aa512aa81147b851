// Stand-in for Infragistics WPF (Infragistics.Controls.Charts.Series): a chart series over its items (bindable), with
// its brush (ActualBrush is the brush set, else a plain default) and line thickness. Plain.
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Infragistics.Controls.Charts
{
    public abstract class Series : Control
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            "ItemsSource", typeof(IEnumerable), typeof(Series), new PropertyMetadata(null));

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public Brush Brush { get; set; }

        public Brush ActualBrush
        {
            get { return Brush ?? Brushes.SteelBlue; }
        }

        public double Thickness { get; set; }
    }
}
