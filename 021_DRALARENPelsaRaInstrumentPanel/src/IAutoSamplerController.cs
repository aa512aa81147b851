using System;
using System.Collections.Generic;

namespace DRALAREN.PelsaRa.InstrumentPanel
{
    /// <summary>
    /// The autosampler, its tray and its probe, handed in by the instrument application.
    /// </summary>
    public interface IAutoSamplerController
    {
        IEnumerable<string> AutoSamplerTypes { get; }

        /// <summary>
        /// The selected type; setting it picks the tray, the ports and what can be done.
        /// </summary>
        string AutoSamplerType { get; set; }

        string TrayName { get; }

        IEnumerable<string> Ports { get; }

        int PortIndex { get; set; }

        bool PortsEnabled { get; }

        bool CanBrowse { get; }

        /// <summary>
        /// Lets the user choose a tray file; false when none was chosen.
        /// </summary>
        bool BrowseTrayFile();

        bool CanInitialize { get; }

        void Initialize();

        bool IsInitialized { get; }

        event EventHandler IsInitializedChanged;

        /// <summary>
        /// Raised with AutoSamplerInitializedEventArgs when the dialog of an autosampler is made.
        /// </summary>
        event EventHandler AutoSamplerDialogCreated;

        /// <summary>
        /// Raised with AutoSamplerInitializedEventArgs when an autosampler is unloaded.
        /// </summary>
        event EventHandler UnloadPlugin;

        int PositionMinX { get; }

        int PositionMaxX { get; }

        int PositionMinY { get; }

        int PositionMaxY { get; }

        int PositionMinZ { get; }

        int PositionMaxZ { get; }

        /// <summary>
        /// The tray's positions, the rinse and standby stations among them.
        /// </summary>
        IList<Tube> Tubes { get; }

        void GoToRinse();

        void GoToSandby();

        void GoToPosition(int x, int y, int z);

        void GoToNumber(int number);
    }
}
