/*
 * Exposes the PC3 unit's temperature, availability and on state, starts or stops it, and sets its
 * temperature setpoint; IsAvailableChanged signals availability changes.
 */
using System;

namespace DRALAREN.PelsaRa.ElanServices
{
    public interface IPC3Service
    {
        double CurrentTemperature
        {
            get;
        }
        bool IsAvailable
        {
            get;
        }
        bool IsOn
        {
            get;
        }
        void StartOrStop(bool isOff);
        void SetSetpointTemperature(int temperature);
        event EventHandler<EventArgs> IsAvailableChanged;
    }
}
