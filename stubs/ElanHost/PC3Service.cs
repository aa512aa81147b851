// Stand-in for the instrument application's PC3 chiller service (017's IPC3Service). Plain: the
// chiller is there when the host says so, and once on it holds the setpoint; temperatures are
// reported in tenths of a degree, as the chiller reports them.
using System;
using DRALAREN.PelsaRa.ElanServices;

namespace ElanHost
{
    public class PC3Service : IPC3Service
    {
        private bool isAvailable;
        private int setpoint;

        public double CurrentTemperature { get; private set; }

        public bool IsAvailable
        {
            get { return isAvailable; }
            set
            {
                isAvailable = value;
                EventHandler<EventArgs> handler = IsAvailableChanged;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        public bool IsOn { get; private set; }

        public event EventHandler<EventArgs> IsAvailableChanged;

        public void StartOrStop(bool isOff)
        {
            IsOn = !isOff;
            Hold();
        }

        public void SetSetpointTemperature(int temperature)
        {
            setpoint = temperature;
            Hold();
        }

        private void Hold()
        {
            if (IsOn)
            {
                CurrentTemperature = setpoint * 10;
            }
        }
    }
}
