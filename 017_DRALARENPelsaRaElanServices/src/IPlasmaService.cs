/*
 * Starts and stops the plasma, with a bool result for each call, reports on, off and whether a
 * start or stop is possible, and attaches or detaches success and failure handlers as a pair.
 */
using System;

namespace DRALAREN.PelsaRa.ElanServices
{
    public interface IPlasmaService
    {
        bool StopPlasma();
        bool StartPlasma();
        bool IsOn
        {
            get;
        }
        bool IsOff
        {
            get;
        }
        bool CanStartOrStop
        {
            get;
        }
        void HookHandler(EventHandler<EventArgs> succeed, EventHandler<EventArgs> failed);
        void DeHookHandler(EventHandler<EventArgs> succeed, EventHandler<EventArgs> failed);
    }
}
