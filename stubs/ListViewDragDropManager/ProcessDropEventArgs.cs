// Stand-in for the third-party WPF ListViewDragDropManager helper: the arguments of its ProcessDrop
// event, the dragged item's index in the list (-1 when it came from another list) and the index it
// was dropped at.
using System;

namespace DRALAREN.Lanritro.AcquisitionEnvironment.UIUtil
{
    public class ProcessDropEventArgs<T> : EventArgs where T : class
    {
        public ProcessDropEventArgs(int oldIndex, int newIndex)
        {
            OldIndex = oldIndex;
            NewIndex = newIndex;
        }

        public int OldIndex { get; private set; }

        public int NewIndex { get; private set; }
    }
}
