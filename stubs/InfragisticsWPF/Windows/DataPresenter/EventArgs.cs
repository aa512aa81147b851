// Stand-in for Infragistics WPF (Infragistics.Windows.DataPresenter.Events): arguments of the grid's events.
using System;

namespace Infragistics.Windows.DataPresenter.Events
{
    /// <summary>
    /// These derive from plain EventArgs here, while the Infragistics DataPresenter event arguments
    /// are routed event arguments.
    /// </summary>
    public class InitializeRecordEventArgs : EventArgs
    {
        public InitializeRecordEventArgs(Record record)
        {
            Record = record;
        }

        public Record Record { get; private set; }
    }

    public class SelectedItemsChangingEventArgs : EventArgs
    {
        public SelectedItemsChangingEventArgs(SelectedItemHolder newSelection)
        {
            NewSelection = newSelection;
        }

        public SelectedItemHolder NewSelection { get; private set; }

        public bool Cancel { get; set; }
    }

    public class EditModeValidationErrorEventArgs : EventArgs
    {
        public EditModeValidationErrorEventArgs(Cell cell)
        {
            Cell = cell;
        }

        public Cell Cell { get; private set; }
    }
}
