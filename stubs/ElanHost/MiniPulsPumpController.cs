// Stand-in for the instrument application's external pump (021's IMiniPulsPumpController). Plain: it
// "connects" at once, and runs only while connected.
using DRALAREN.PelsaRa.InstrumentPanel;

namespace ElanHost
{
    public class MiniPulsPumpController : PumpController, IMiniPulsPumpController
    {
        public MiniPulsPumpController(double maxSpeed)
            : base(maxSpeed)
        {
        }

        public bool IsConnected { get; private set; }

        public void Connect()
        {
            IsConnected = true;
            Status = "Pump connected.";
        }

        public void Disconnect()
        {
            Stop();
            IsConnected = false;
            Status = "Pump disconnected.";
        }

        protected override void Run(double newSpeed)
        {
            if (!IsConnected)
            {
                Status = "Pump not connected.";
                return;
            }
            base.Run(newSpeed);
        }
    }
}
