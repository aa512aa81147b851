using System;
using System.Collections.Generic;

namespace DRALAREN.PelsaRa.InstrumentPanel.InstrumentControl.Interfaces
{
    /// <summary>
    /// The instrument's system status messages, handed in by the instrument application.
    /// </summary>
    public interface ISystemStatusController
    {
        IEnumerable<SystemStatusItem> Items { get; }

        /// <summary>
        /// Raised, possibly off the UI thread, when Items changes.
        /// </summary>
        event EventHandler StatusChanged;
    }
}
