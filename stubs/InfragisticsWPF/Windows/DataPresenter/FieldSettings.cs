// Stand-in for Infragistics WPF (Infragistics.Windows.DataPresenter.FieldSettings): a column's cell style.
using System.Windows;

namespace Infragistics.Windows.DataPresenter
{
    public class FieldSettings
    {
        public Style CellValuePresenterStyle { get; set; }
    }
}
