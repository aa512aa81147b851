/*
 * Turns a bound value into a brush: null gives the fixed colour parsed from the hex string, any
 * other value gives red. Conversion is one-way, since ConvertBack throws.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace DRALAREN.PelsaRa.InstrumentPanel.ViewModels.Devices
{
    [ValueConversion(typeof(object), typeof(ValidationError))]
    public sealed class ValidationColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The colour is parsed again and a new brush is built on every call.
            Color c = (Color)ColorConverter.ConvertFromString("#ff414141");
            return new SolidColorBrush(){Color = value == null  ? c : Colors.Red};
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
