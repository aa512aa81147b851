// Stand-in for Infragistics WPF (Infragistics.Windows.DataPresenter.UnboundField): a column whose values
// come from a binding path on the record's data item.
using System.Windows;

namespace Infragistics.Windows.DataPresenter
{
    public class UnboundField : Field
    {
        public PropertyPath BindingPath { get; set; }
    }
}
