/*
 * Wraps a WPF Dispatcher behind IDispatcher, so callers can check whether they are on its thread
 * and run actions either synchronously or queued on that thread.
 */
using System;
using System.Threading;
using System.Windows.Threading;

namespace CommonControls
{
    public sealed class LanritroDispatcher : IDispatcher
    {
        private readonly Dispatcher _dispatcher;

        public Boolean IsSynchronized => _dispatcher.Thread == Thread.CurrentThread;

        /// <summary>
        /// Binds to the dispatcher of the constructing thread, so create the instance on the UI
        /// thread.
        /// </summary>
        public LanritroDispatcher() : this(Dispatcher.CurrentDispatcher)
        {
        }

        public LanritroDispatcher(Dispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }

        public void Invoke(Action action)
        {
            _dispatcher.Invoke(action);
        }

        public void BeginInvoke(Action action)
        {
            _dispatcher.BeginInvoke(action);
        }
    }
}
