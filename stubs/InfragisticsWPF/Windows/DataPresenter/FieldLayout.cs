// Stand-in for Infragistics WPF (Infragistics.Windows.DataPresenter.FieldLayout): a grid's columns, in order
// (XAML adds to Fields).
using System.Collections.ObjectModel;

namespace Infragistics.Windows.DataPresenter
{
    public class FieldLayout
    {
        public ObservableCollection<Field> Fields { get; } = new ObservableCollection<Field>();
    }
}
