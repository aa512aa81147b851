// Stand-in for Infragistics WPF (Infragistics.Windows.Editors.XamNumericInput): a numeric entry field, shown as a
// text box. Value is the number its text holds (current culture), or null when the text is empty or no number.
using System;
using System.Globalization;
using System.Windows.Controls;

namespace Infragistics.Windows.Editors
{
    public class XamNumericInput : TextBox
    {
        /// <summary>
        /// The number entered, or null when the field is empty.
        /// </summary>
        public object Value
        {
            get
            {
                double number;
                return double.TryParse(Text, NumberStyles.Float, CultureInfo.CurrentCulture, out number) ? (object)number : null;
            }
            set { Text = Convert.ToString(value, CultureInfo.CurrentCulture); }
        }
    }
}
