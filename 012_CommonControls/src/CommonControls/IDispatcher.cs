using System;

namespace CommonControls
{
    /// <summary>
    /// Runs work on the thread that owns a user interface.
    /// </summary>
    public interface IDispatcher
    {
        Boolean IsSynchronized { get; }

        void Invoke(Action action);

        void BeginInvoke(Action action);
    }
}
