// Stand-in for the instrument application's internal pump (021's IPKIPumpController). Plain: the settings
// are kept as they are given, within their ranges; the tubing saver delay is 0 to MaxTubingSaverDelay
// minutes, and the tubing saver can only be switched on with a delay set.
using DRALAREN.PelsaRa.InstrumentPanel;
using DRALAREN.PelsaRa.InstrumentPanel.Exceptions;

namespace ElanHost
{
    public class PKIPumpController : PumpController, IPKIPumpController
    {
        public const double MaxTubingSaverDelay = 60;

        private bool enableTubingSaver;
        private double tubingSaverDelay;
        private double idleSpeed;

        public PKIPumpController(double maxSpeed)
            : base(maxSpeed)
        {
        }

        public bool StayOnWhenSoftwareClose { get; set; }

        public bool EnableTubingSaverDelayTime
        {
            get { return enableTubingSaver; }
            set
            {
                if (value && tubingSaverDelay == 0)
                {
                    Status = "Set a tubing saver delay first.";
                    throw new PumpException(Status);
                }
                enableTubingSaver = value;
            }
        }

        public double TubingSaverDelayTime
        {
            get { return tubingSaverDelay; }
            set
            {
                if (value < 0 || value > MaxTubingSaverDelay)
                {
                    throw new ValueOutOfRanageException<double>(value, 0, MaxTubingSaverDelay);
                }
                tubingSaverDelay = value;
            }
        }

        public bool StartPumpAfterPlasmaIgnition { get; set; }

        public double IdlePumpSpeed
        {
            get { return idleSpeed; }
            set
            {
                if (value < -MaxSpeed || value > MaxSpeed)
                {
                    throw new ValueOutOfRanageException<double>(value, -MaxSpeed, MaxSpeed);
                }
                idleSpeed = value;
            }
        }
    }
}
