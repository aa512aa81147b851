using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Reporter.Formatting.ReporterCalibration
{
    /// <summary>
    /// Shows the shutdown marker of a calibration chart when the bound shutdown intensity is a
    /// number (NaN when no point is in shutdown), and tells the chart through ShutdownBecameVisible
    /// so its intensity axis can make room for the marker.
    /// </summary>
    public class ShutdownToVisibleConverter : IValueConverter
    {
        public delegate void ShutdownBecameVisibleDelegate(bool becameVisible, double intensityValue);

        public event ShutdownBecameVisibleDelegate ShutdownBecameVisible;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var intensity = value is double ? (double)value : double.NaN;
            var visible = !double.IsNaN(intensity);
            if (ShutdownBecameVisible != null)
            {
                ShutdownBecameVisible(visible, intensity);
            }

            return visible ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
