// Stand-in for the instrument application's autosampler (021's IAutoSamplerController). Plain: the types,
// ports and tray are what the host gives; initialising succeeds at once; the probe moves at once and keeps
// its position. Browsing for a tray file picks the file the host names, or is cancelled when it names none.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DRALAREN.PelsaRa.InstrumentPanel;
using DRALAREN.PelsaRa.InstrumentPanel.ViewModels.Devices;

namespace ElanHost
{
    public class AutoSamplerController : IAutoSamplerController
    {
        private readonly List<Tube> tubes;
        private readonly string trayFile;
        private string autoSamplerType;
        private bool isInitialized;

        /// <param name="types">The autosampler types the host knows.</param>
        /// <param name="ports">The serial ports.</param>
        /// <param name="trayName">The tray in use.</param>
        /// <param name="tubes">The tray's positions, with the rinse (-1) and standby (-2) stations.</param>
        /// <param name="maxZ">The probe's lowest depth.</param>
        /// <param name="trayFile">The tray file a browse picks; null: the browse is cancelled.</param>
        public AutoSamplerController(IEnumerable<string> types, IEnumerable<string> ports, string trayName, IEnumerable<Tube> tubes, int maxZ, string trayFile)
        {
            this.trayFile = trayFile;
            AutoSamplerTypes = types.ToList();
            Ports = ports.ToList();
            TrayName = trayName;
            this.tubes = tubes.ToList();
            PositionMaxZ = maxZ;
        }

        public IEnumerable<string> AutoSamplerTypes { get; private set; }

        /// <summary>
        /// Selecting another type unloads the one initialised before.
        /// </summary>
        public string AutoSamplerType
        {
            get { return autoSamplerType; }
            set
            {
                if (value == autoSamplerType)
                {
                    return;
                }
                string previous = autoSamplerType;
                autoSamplerType = value;
                if (isInitialized)
                {
                    Raise(UnloadPlugin, new AutoSamplerInitializedEventArgs { AutoSamplerName = previous });
                    SetInitialized(false);
                }
            }
        }

        public string TrayName { get; private set; }

        public IEnumerable<string> Ports { get; private set; }

        public int PortIndex { get; set; }

        public bool PortsEnabled
        {
            get { return !string.IsNullOrEmpty(autoSamplerType); }
        }

        public bool CanBrowse
        {
            get { return !string.IsNullOrEmpty(autoSamplerType); }
        }

        /// <summary>
        /// The file picked becomes the tray in use, named after the file.
        /// </summary>
        public bool BrowseTrayFile()
        {
            if (trayFile == null)
            {
                return false;
            }
            TrayName = Path.GetFileNameWithoutExtension(trayFile);
            return true;
        }

        public bool CanInitialize
        {
            get { return !string.IsNullOrEmpty(autoSamplerType) && PortIndex >= 0; }
        }

        public void Initialize()
        {
            SetInitialized(true);
            Raise(AutoSamplerDialogCreated, new AutoSamplerInitializedEventArgs { AutoSamplerName = autoSamplerType });
        }

        public bool IsInitialized
        {
            get { return isInitialized; }
        }

        public event EventHandler IsInitializedChanged;

        public event EventHandler AutoSamplerDialogCreated;

        public event EventHandler UnloadPlugin;

        public int PositionMinX
        {
            get { return isInitialized ? (int)Math.Floor(tubes.Min(t => t.X)) : 0; }
        }

        public int PositionMaxX
        {
            get { return isInitialized ? (int)Math.Ceiling(tubes.Max(t => t.X)) : 0; }
        }

        public int PositionMinY
        {
            get { return isInitialized ? (int)Math.Floor(tubes.Min(t => t.Y)) : 0; }
        }

        public int PositionMaxY
        {
            get { return isInitialized ? (int)Math.Ceiling(tubes.Max(t => t.Y)) : 0; }
        }

        public int PositionMinZ
        {
            get { return 0; }
        }

        public int PositionMaxZ { get; private set; }

        public IList<Tube> Tubes
        {
            get { return isInitialized ? tubes : new List<Tube>(); }
        }

        /// <summary>
        /// Where the probe is: X and Y in tray units, Z its depth.
        /// </summary>
        public double ProbeX { get; private set; }

        public double ProbeY { get; private set; }

        public double ProbeZ { get; private set; }

        public void GoToRinse()
        {
            GoToNumber(-1);
        }

        public void GoToSandby()
        {
            GoToNumber(-2);
        }

        public void GoToPosition(int x, int y, int z)
        {
            ProbeX = x;
            ProbeY = y;
            ProbeZ = z;
        }

        public void GoToNumber(int number)
        {
            Tube tube = tubes.First(t => t.Number == number);
            ProbeX = tube.X;
            ProbeY = tube.Y;
            ProbeZ = 0;
        }

        private void SetInitialized(bool value)
        {
            isInitialized = value;
            Raise(IsInitializedChanged, EventArgs.Empty);
        }

        private void Raise(EventHandler handler, EventArgs e)
        {
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
