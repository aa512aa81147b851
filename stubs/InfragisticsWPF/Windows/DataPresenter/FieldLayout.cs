// Stand-in for Infragistics WPF (Infragistics.Windows.DataPresenter.FieldLayout): a grid's columns, in order.
using System.Collections.ObjectModel;

namespace Infragistics.Windows.DataPresenter
{
    public class FieldLayout
    {
        public FieldLayout()
        {
            Fields = new ObservableCollection<Field>();
        }

        public ObservableCollection<Field> Fields { get; private set; }
    }
}
