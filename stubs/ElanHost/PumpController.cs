// Stand-in for the instrument application's sample pumps (021's IPumpController), the part both pumps share.
// Plain: the pump runs at once at the speed it is given, within -MaxSpeed to MaxSpeed rpm (a negative speed
// turns counter-clockwise), and reports that speed back through diagnostics.
using System;
using System.Globalization;
using DRALAREN.PelsaRa.InstrumentPanel.Exceptions;
using DRALAREN.PelsaRa.InstrumentPanel.InstrumentControl.Interfaces;

namespace ElanHost
{
    public abstract class PumpController : IPumpController
    {
        private double speed;
        private double? speedBeforeFast;

        protected PumpController(double maxSpeed)
        {
            MaxSpeed = maxSpeed;
            Status = string.Empty;
        }

        public double MaxSpeed { get; private set; }

        public string Status { get; protected set; }

        public double? DiagnosticSpeed
        {
            get { return speed; }
        }

        /// <summary>
        /// A null speed leaves the pump as it is.
        /// </summary>
        public double? Speed
        {
            get { return speed; }
            set
            {
                if (value.HasValue)
                {
                    Run(value.Value);
                }
            }
        }

        public void SpeedUp()
        {
            Run(speed < 0 ? Math.Max(speed - 1, -MaxSpeed) : Math.Min(speed + 1, MaxSpeed));
        }

        public void SlowDown()
        {
            Run(speed < 0 ? Math.Min(speed + 1, 0) : Math.Max(speed - 1, 0));
        }

        /// <summary>
        /// Toggles between the speed set and full speed, in the direction the pump turns.
        /// </summary>
        public void Fast()
        {
            if (speedBeforeFast.HasValue)
            {
                Run(speedBeforeFast.Value);
            }
            else
            {
                double before = speed;
                Run(speed < 0 ? -MaxSpeed : MaxSpeed);
                speedBeforeFast = before;
            }
        }

        public void Clockwise()
        {
            Run(Math.Abs(speed));
        }

        public void CounterClockwise()
        {
            Run(-Math.Abs(speed));
        }

        public void Stop()
        {
            Run(0);
        }

        protected virtual void Run(double newSpeed)
        {
            if (Math.Abs(newSpeed) > MaxSpeed)
            {
                throw new ValueOutOfRanageException<double>(newSpeed, -MaxSpeed, MaxSpeed);
            }
            speed = newSpeed;
            speedBeforeFast = null;
            Status = newSpeed == 0 ? "Pump stopped."
                : string.Format(CultureInfo.InvariantCulture, "Pump running at {0:0.0} rpm {1}.", Math.Abs(newSpeed), newSpeed < 0 ? "counter-clockwise" : "clockwise");
        }
    }
}
