// Stand-in for Infragistics WPF (Infragistics.Windows.DataPresenter.FieldLayoutSettings): how a grid's
// records may be selected.
using Infragistics.Windows.Controls;

namespace Infragistics.Windows.DataPresenter
{
    public class FieldLayoutSettings
    {
        public SelectionType SelectionTypeRecord { get; set; }
    }
}
