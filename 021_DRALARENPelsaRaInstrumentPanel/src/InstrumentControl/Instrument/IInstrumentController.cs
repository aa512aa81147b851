using System;

namespace DRALAREN.PelsaRa.InstrumentPanel.InstrumentControl.Instrument
{
    /// <summary>
    /// One instrument subsystem with a single start/stop action: the plasma, the vacuum or the
    /// cone. The instrument application hands one in for each through DeviceManager.
    /// </summary>
    public interface IInstrumentController
    {
        InstrumentState ProgressState { get; }

        bool CanStartOrStop { get; }

        /// <summary>
        /// Starts the subsystem when it is off, and stops it otherwise.
        /// </summary>
        void StartOrStop();

        /// <summary>
        /// Raised, possibly off the UI thread, whenever ProgressState or CanStartOrStop changes.
        /// </summary>
        event EventHandler StatusChanged;
    }
}
