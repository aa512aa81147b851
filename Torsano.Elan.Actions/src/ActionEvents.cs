using System;
using System.Windows.Forms;
using Torsano.Elan.CommandClient;

namespace Torsano.Elan.Actions
{
    /// <summary>
    /// Events of an action run: Starting, Update (plain EventArgs for one second of waiting,
    /// IntEventArgs for a finished file, StringEventArgs for new status text) and Finished. Like
    /// the command client's events, each is raised through Invoke when its handler's target is a
    /// Control that needs it, so a form receives them on its UI thread.
    /// </summary>
    public class ActionEvents
    {
        public event EventHandler<StringEventArgs> Starting;
        public event EventHandler Update;
        public event EventHandler<ActionResultStringEventArgs> Finished;

        protected virtual void OnStarting(object sender, StringEventArgs args)
        {
            Raise(Starting, sender, args);
        }

        protected virtual void OnUpdate(object sender, EventArgs args)
        {
            Raise(Update, sender, args);
        }

        protected virtual void OnFinished(object sender, ActionResultStringEventArgs args)
        {
            Raise(Finished, sender, args);
        }

        private static void Raise(Delegate handler, object sender, EventArgs args)
        {
            if (handler == null)
                return;
            var control = handler.Target as Control;
            if (control != null && control.InvokeRequired)
            {
                control.Invoke(handler, new[] { sender, args });
                return;
            }
            handler.DynamicInvoke(sender, args);
        }
    }
}
