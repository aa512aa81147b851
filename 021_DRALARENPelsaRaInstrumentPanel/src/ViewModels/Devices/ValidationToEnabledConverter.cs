/*
 * Maps a bound value to a bool that is true only when the value is null, so any non-null value,
 * such as an error object, turns the target off. Converting back throws.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace DRALAREN.PelsaRa.InstrumentPanel.ViewModels.Devices
{
    public class ValidationToEnabledConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int valid;

            // The int is only an intermediate; the result equals value == null.
            if(value != null)
            {
                valid = 0;
            }
            else
            {
                valid = 1;
            }
            return valid != 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
