/*
 * Event data that carries one ActionResultType, which is set in the constructor and read-only
 * afterwards.
 */
using System;
namespace Torsano.Elan.CommandClient
{
    public class ActionResultEventArgs : EventArgs
    {
        public ActionResultType ResultType { get; private set; }

        public ActionResultEventArgs(ActionResultType resultType)
        {
            ResultType = resultType;
        }
    }
}
