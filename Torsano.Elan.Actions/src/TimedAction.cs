using System;
using System.Threading;
using System.Threading.Tasks;
using Torsano.Elan.CommandClient;

namespace Torsano.Elan.Actions
{
    /// <summary>
    /// Base of the actions: waits that raise a plain Update for every second spent.
    /// </summary>
    public abstract class TimedAction : ActionEvents, IAction
    {
        private const int TickMilliseconds = 1000;

        public abstract int Timeout { get; }

        public abstract ActionResultType Execute();

        /// <summary>
        /// True when the handle is set within the given seconds.
        /// </summary>
        protected bool Wait(WaitHandle handle, int seconds)
        {
            for (var tick = 0; tick < seconds; tick++)
            {
                if (handle.WaitOne(TickMilliseconds))
                    return true;
                OnUpdate(this, EventArgs.Empty);
            }
            return handle.WaitOne(0);
        }

        /// <summary>
        /// Runs a blocking step on a worker thread; true when it ended without an exception within
        /// the given seconds.
        /// </summary>
        protected bool Run(Action step, int seconds)
        {
            var task = Task.Run(step);
            return Wait(((IAsyncResult)task).AsyncWaitHandle, seconds) && task.Status == TaskStatus.RanToCompletion;
        }
    }
}
