// Stand-in for Infragistics WPF (Infragistics.Controls.Charts.HorizontalAnchoredCategorySeries): a series
// over a category X axis and a numeric Y axis.
using System.Windows;

namespace Infragistics.Controls.Charts
{
    public abstract class HorizontalAnchoredCategorySeries : Series
    {
        public static readonly DependencyProperty XAxisProperty = DependencyProperty.Register(
            "XAxis", typeof(CategoryXAxis), typeof(HorizontalAnchoredCategorySeries), new FrameworkPropertyMetadata(null));

        public CategoryXAxis XAxis
        {
            get { return (CategoryXAxis)GetValue(XAxisProperty); }
            set { SetValue(XAxisProperty, value); }
        }

        public NumericYAxis YAxis { get; set; }
    }
}
