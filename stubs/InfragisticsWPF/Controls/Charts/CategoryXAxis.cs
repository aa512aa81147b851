// Stand-in for Infragistics WPF (Infragistics.Controls.Charts.CategoryXAxis): the horizontal category axis.
namespace Infragistics.Controls.Charts
{
    public class CategoryXAxis : Axis
    {
    }
}
