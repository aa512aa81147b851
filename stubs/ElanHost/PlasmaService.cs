// Stand-in for the instrument application's plasma service (017's IPlasmaService). Plain: the
// plasma goes on and off at once; the members that no hosted part calls are not supported.
using System;
using DRALAREN.PelsaRa.ElanServices;

namespace ElanHost
{
    public class PlasmaService : IPlasmaService
    {
        public bool IsOn { get; private set; }

        public bool IsOff
        {
            get { throw new NotSupportedException(); }
        }

        public bool CanStartOrStop
        {
            get { return true; }
        }

        public bool StartPlasma()
        {
            IsOn = true;
            return true;
        }

        public bool StopPlasma()
        {
            IsOn = false;
            return true;
        }

        public void HookHandler(EventHandler<EventArgs> succeed, EventHandler<EventArgs> failed)
        {
            throw new NotSupportedException();
        }

        public void DeHookHandler(EventHandler<EventArgs> succeed, EventHandler<EventArgs> failed)
        {
            throw new NotSupportedException();
        }
    }
}
