// Stand-in for Infragistics WPF (Infragistics.Windows.DataPresenter.HeaderPresenter): the element that shows
// a grid's column headers.
using System.Windows.Controls;

namespace Infragistics.Windows.DataPresenter
{
    public class HeaderPresenter : Control
    {
    }
}
