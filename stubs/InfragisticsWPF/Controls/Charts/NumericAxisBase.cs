// Stand-in for Infragistics WPF (Infragistics.Controls.Charts.NumericAxisBase): a numeric axis; its maximum
// is a dependency property, NaN (automatic range) unless set; linear unless made logarithmic.
using System.Windows;

namespace Infragistics.Controls.Charts
{
    public abstract class NumericAxisBase : Axis
    {
        public static readonly DependencyProperty MaximumValueProperty = DependencyProperty.Register(
            "MaximumValue", typeof(double), typeof(NumericAxisBase), new PropertyMetadata(double.NaN));

        public double MaximumValue
        {
            get { return (double)GetValue(MaximumValueProperty); }
            set { SetValue(MaximumValueProperty, value); }
        }

        public double Interval { get; set; }

        public bool IsLogarithmic { get; set; }
    }
}
