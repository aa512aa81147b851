/*
 * Event data holding the Command object that was sent or received; the same instance is exposed,
 * not a copy.
 */
using System;

namespace Torsano.Elan.CommandClient
{
    public class CommandEventArgs : EventArgs
    {
        private readonly Command command;

        public Command Command { get { return command; } }

        public CommandEventArgs(Command cmd)
        {
            command = cmd;
        }
    }
}
