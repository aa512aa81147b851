// Stand-in for the third-party WPF ListViewDragDropManager helper: the arguments of its ProcessDrop
// event, the dragged item's index in the list (-1 when it came from another list) and the index it
// was dropped at.
using System;

namespace DRALAREN.Lanritro.AcquisitionEnvironment.UIUtil
{
    public class ProcessDropEventArgs<T> : EventArgs where T : class
    {
        public ProcessDropEventArgs(T dataItem, int oldIndex, int newIndex)
        {
            DataItem = dataItem;
            OldIndex = oldIndex;
            NewIndex = newIndex;
        }

        public T DataItem { get; private set; }

        public int OldIndex { get; private set; }

        public int NewIndex { get; private set; }
    }
}
