// Stand-in for Infragistics WPF (Infragistics.Windows.DataPresenter.DataPresenterBase): base of the data
// grid; its DataSource property is the one the grid registers.
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Windows.DataPresenter
{
    public abstract class DataPresenterBase : Control
    {
        public static readonly DependencyProperty DataSourceProperty = XamDataGrid.DataSourceProperty;
    }
}
