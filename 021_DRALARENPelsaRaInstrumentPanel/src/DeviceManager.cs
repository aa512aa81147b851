using System;
using System.Collections.Generic;
using DRALAREN.PelsaRa.InstrumentPanel.InstrumentControl.Instrument;
using DRALAREN.PelsaRa.InstrumentPanel.InstrumentControl.Interfaces;
using DRALAREN.PelsaRa.InstrumentPanel.InstrumentControl.Maintenance;
using DRALAREN.PelsaRa.InstrumentPanel.InstrumentControl.Torch;

namespace DRALAREN.PelsaRa.InstrumentPanel
{
    /// <summary>
    /// The panel's way to the instrument: the controllers that the instrument application hands in
    /// at start, and the acquisition and session state it keeps up to date.
    /// </summary>
    public sealed class DeviceManager
    {
        private static readonly DeviceManager _instance = new DeviceManager();

        private bool _isAcquiring;

        private DeviceManager()
        {
            PumpControllers = new Dictionary<PumpTypes, IPumpController>();
        }

        public static DeviceManager Instance
        {
            get { return _instance; }
        }

        public IInstrumentController PlasmaController { get; set; }

        public IInstrumentController VacuumController { get; set; }

        public IInstrumentController ConeController { get; set; }

        /// <summary>
        /// The controller of each pump type the instrument has; PumpControler is the one of
        /// CurrentPumpType.
        /// </summary>
        public IDictionary<PumpTypes, IPumpController> PumpControllers { get; private set; }

        public PumpTypes CurrentPumpType { get; set; }

        public IPumpController PumpControler
        {
            get
            {
                IPumpController controller;
                PumpControllers.TryGetValue(CurrentPumpType, out controller);
                return controller;
            }
        }

        public IAutoSamplerController AutoSamplerControler { get; set; }

        public IFIASController FIASControler { get; set; }

        public IDiagnosticsController DiagnosticsController { get; set; }

        public ISystemStatusController SystemStatusController { get; set; }

        public IMaintenanceController MaintenanceController { get; set; }

        public ITorchController TorchController { get; set; }

        /// <summary>
        /// Whether this session controls the instrument (rather than only reprocessing data).
        /// </summary>
        public bool IsInstrumentControlSession { get; set; }

        /// <summary>
        /// Whether an acquisition runs; setting a new value raises AcquiringStatusChanged.
        /// </summary>
        public bool IsAcquiring
        {
            get { return _isAcquiring; }
            set
            {
                if (_isAcquiring != value)
                {
                    _isAcquiring = value;
                    EventHandler handler = AcquiringStatusChanged;
                    if (handler != null)
                    {
                        handler(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Raised, possibly off the UI thread, when IsAcquiring changes.
        /// </summary>
        public event EventHandler AcquiringStatusChanged;
    }
}
