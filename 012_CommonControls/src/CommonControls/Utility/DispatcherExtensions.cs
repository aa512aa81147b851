using System.Windows.Threading;

namespace CommonControls.Utility
{
    public static class DispatcherExtensions
    {
        /// <summary>
        /// Helper to ensure the current thread is the GUI thread before executing.
        /// </summary>
        /// <param name="dispatcher">Dispatcher to check with.</param>
        /// <param name="action">Action to execute.</param>
        public static void CheckAccessAndInvoke(this Dispatcher dispatcher, System.Action action)
        {
            // On the dispatcher's thread the action runs at once. Otherwise it is queued and this
            // returns before the action runs.
            if (dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                dispatcher.BeginInvoke(action);
            }
        }
    }
}
