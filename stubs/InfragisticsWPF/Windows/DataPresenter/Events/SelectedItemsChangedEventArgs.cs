// Stand-in for Infragistics WPF (Infragistics.Windows.DataPresenter.Events.SelectedItemsChangedEventArgs).
using System;

namespace Infragistics.Windows.DataPresenter.Events
{
    public class SelectedItemsChangedEventArgs : EventArgs
    {
    }
}
