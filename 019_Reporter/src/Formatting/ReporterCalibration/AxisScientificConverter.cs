using System;
using System.Globalization;
using System.Windows.Data;

namespace Reporter.Formatting.ReporterCalibration
{
    /// <summary>
    /// Formats an axis label's value in the calibration view's short scientific notation
    /// (12345 as "1.2e4"); a value that is no number is shown as it is.
    /// </summary>
    public class AxisScientificConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double number;
            if (value == null || !double.TryParse(System.Convert.ToString(value, culture), NumberStyles.Float, culture, out number))
            {
                return value == null ? "" : value.ToString();
            }

            return string.Format(new CalibViewScientificDisplayFormatter(), "{0}", number);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
