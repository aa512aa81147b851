// Stand-in for Infragistics WPF (Infragistics.Controls.Charts.ScatterBase): an x/y series over two numeric
// axes; the axes and the trend line type are dependency properties, bound in XAML or code. Plain.
using System.Windows;

namespace Infragistics.Controls.Charts
{
    /// <summary>
    /// Keeps the axes and trend line type as dependency properties, but XMemberPath and YMemberPath
    /// as plain properties, unlike Infragistics, where they are bindable dependency properties.
    /// </summary>
    public abstract class ScatterBase : MarkerSeries
    {
        public static readonly DependencyProperty XAxisProperty = DependencyProperty.Register(
            "XAxis", typeof(NumericXAxis), typeof(ScatterBase), new PropertyMetadata(null));

        public static readonly DependencyProperty YAxisProperty = DependencyProperty.Register(
            "YAxis", typeof(NumericYAxis), typeof(ScatterBase), new PropertyMetadata(null));

        public static readonly DependencyProperty TrendLineTypeProperty = DependencyProperty.Register(
            "TrendLineType", typeof(TrendLineType), typeof(ScatterBase), new PropertyMetadata(TrendLineType.None));

        public NumericXAxis XAxis
        {
            get { return (NumericXAxis)GetValue(XAxisProperty); }
            set { SetValue(XAxisProperty, value); }
        }

        public NumericYAxis YAxis
        {
            get { return (NumericYAxis)GetValue(YAxisProperty); }
            set { SetValue(YAxisProperty, value); }
        }

        public TrendLineType TrendLineType
        {
            get { return (TrendLineType)GetValue(TrendLineTypeProperty); }
            set { SetValue(TrendLineTypeProperty, value); }
        }

        public string XMemberPath { get; set; }

        public string YMemberPath { get; set; }
    }
}
