using DRALAREN.PelsaRa.InstrumentPanel.InstrumentControl.Interfaces;

namespace DRALAREN.PelsaRa.InstrumentPanel
{
    /// <summary>
    /// The instrument's internal pump, with its tubing saver and its start after plasma ignition.
    /// Setting a value out of range throws ValueOutOfRanageException; a refused change throws
    /// PumpException.
    /// </summary>
    public interface IPKIPumpController : IPumpController
    {
        bool StayOnWhenSoftwareClose { get; set; }

        bool EnableTubingSaverDelayTime { get; set; }

        /// <summary>
        /// The delay, in minutes, after which the tubing saver stops the idle pump.
        /// </summary>
        double TubingSaverDelayTime { get; set; }

        bool StartPumpAfterPlasmaIgnition { get; set; }

        /// <summary>
        /// The speed the pump starts at after plasma ignition.
        /// </summary>
        double IdlePumpSpeed { get; set; }
    }
}
