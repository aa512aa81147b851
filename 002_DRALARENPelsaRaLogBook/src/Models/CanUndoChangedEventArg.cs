using System;

namespace DRALAREN.PelsaRa.LogBook.Models
{
    /// <summary>
    /// Raised by PerformanceCheckManager when a mode's undo state changes.
    /// </summary>
    public class CanUndoChangedEventArg : EventArgs
    {
        public CanUndoChangedEventArg(PerformanceCheckMode mode, bool canUndo)
        {
            Mode = mode;
            CanUndo = canUndo;
        }

        public PerformanceCheckMode Mode { get; private set; }

        public bool CanUndo { get; private set; }
    }
}
