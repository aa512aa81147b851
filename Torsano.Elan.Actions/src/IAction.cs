using System;
using Torsano.Elan.CommandClient;

namespace Torsano.Elan.Actions
{
    /// <summary>
    /// One step of an ActionSequence.
    /// </summary>
    public interface IAction
    {
        /// <summary>
        /// Seconds the action may take at most; the sequence's Timeout is their sum.
        /// </summary>
        int Timeout { get; }

        event EventHandler Update;

        /// <summary>
        /// Runs the action to its end on the calling thread.
        /// </summary>
        ActionResultType Execute();
    }
}
