// Stand-in for the instrument application's plasma service (017's IPlasmaService). Plain: the
// plasma goes on and off at once, and each start or stop tells the hooked handlers it succeeded.
using System;
using DRALAREN.PelsaRa.ElanServices;

namespace ElanHost
{
    public class PlasmaService : IPlasmaService
    {
        private EventHandler<EventArgs> succeeded;

        public bool IsOn { get; private set; }

        public bool IsOff
        {
            get { return !IsOn; }
        }

        public bool CanStartOrStop
        {
            get { return true; }
        }

        public bool StartPlasma()
        {
            IsOn = true;
            return Succeed();
        }

        public bool StopPlasma()
        {
            IsOn = false;
            return Succeed();
        }

        public void HookHandler(EventHandler<EventArgs> succeed, EventHandler<EventArgs> failed)
        {
            succeeded += succeed;
        }

        public void DeHookHandler(EventHandler<EventArgs> succeed, EventHandler<EventArgs> failed)
        {
            succeeded -= succeed;
        }

        private bool Succeed()
        {
            EventHandler<EventArgs> handler = succeeded;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
            return true;
        }
    }
}
