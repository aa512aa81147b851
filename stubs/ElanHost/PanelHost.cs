// Stand-in for the native instrument application's part in the instrument panel (021): at start it fills
// the ServiceLocator (HostServices) and DeviceManager with 022's torch and maintenance controllers and the
// plain controllers of this host, set up from an input file. Holds no WPF type, so it loads under Mono; only
// Acquire reaches AutoSamplerViewModel, whose Visibility properties need WPF's PresentationCore.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using DRALAREN.PelsaRa.ElanServices;
using DRALAREN.PelsaRa.InstrumentPanel;
using DRALAREN.PelsaRa.InstrumentPanel.InstrumentControl.Diagnostics;
using DRALAREN.PelsaRa.InstrumentPanel.InstrumentControl.Maintenance;
using DRALAREN.PelsaRa.InstrumentPanel.InstrumentControl.Torch;
using DRALAREN.PelsaRa.InstrumentPanel.ViewModels.Devices;

namespace ElanHost
{
    /// <summary>
    /// Lines of the input file ('#' starts a comment; numbers invariant; fields after the keyword
    /// separated by ';'):
    ///   family gama|pelsara            torch x|y;min;max         pressure TORR
    ///   pc3 available                  security on
    ///   autosampler TYPE,TYPE;PORT,PORT;TRAY;MAXZ                 tube NUMBER;X;Y   (-1 rinse, -2 standby:
    ///                                                              both needed, else the input is refused)
    ///   trayfile FILE                  the tray file a browse picks (none: the browse is cancelled); only its name
    ///                                  is taken, as the tray's name: the file is not read, the tubes stay the tube lines
    ///   method FILE                    a method file (Module1's Key=Value lines) opened as the current method;
    ///                                  its UseFias=1 shows the FIAS tab. FILEs are found from the input's folder.
    ///   fias STEP,STEP,...             status SHORT;LONG
    ///   acquire AFTER;SECONDS          an acquisition, AFTER seconds after the panel shows (or the acquisition
    ///                                  before ends), that runs SECONDS seconds (see Acquire)
    ///   diagnostic SUBSYSTEM;COMPONENT;STATUS;FAULT(0|1);none|numeric|select;MIN;MAX;VALUE[,OPTION...][;ALERT]
    ///   reminder ID;COMPONENT;DESCRIPTION;CRITERIA;UNIT;CURRENT;ALERT;THRESHOLD;ON(0|1)
    /// </summary>
    public static class PanelHost
    {
        /// <summary>Each acquisition's wait before it and its length, in seconds.</summary>
        private static readonly List<double[]> acquisitions = new List<double[]>();

        private static string methodFile;

        public static SystemStatusController SystemStatus { get; private set; }

        public static void Start(string inputFile)
        {
            HostServices.Start();
            GlobalSettingsService settings = (GlobalSettingsService)ServiceLocator.GlobalSettingsService;
            List<string> types = new List<string>(), ports = new List<string>(), fias = new List<string>();
            List<Tube> tubes = new List<Tube>();
            List<InstrumentDiagnosticsItem> diagnostics = new List<InstrumentDiagnosticsItem>();
            string tray = string.Empty, trayFile = null;
            string folder = Path.GetDirectoryName(Path.GetFullPath(inputFile));
            int maxZ = 0;
            SystemStatus = new SystemStatusController();
            Module1.Reminders.Clear();
            acquisitions.Clear();
            methodFile = null;

            foreach (string raw in File.ReadAllLines(inputFile))
            {
                string line = raw.Split('#')[0].Trim();
                if (line.Length == 0)
                {
                    continue;
                }
                int space = line.IndexOf(' ');
                string keyword = space < 0 ? line : line.Substring(0, space);
                string[] f = space < 0 ? new string[0] : line.Substring(space + 1).Split(';').Select(s => s.Trim()).ToArray();
                switch (keyword)
                {
                    case "family":
                        settings.IsGamaFamily = f[0] == "gama";
                        settings.IsPelsaRaFamily = f[0] == "pelsara";
                        break;
                    case "pc3":
                        ((PC3Service)ServiceLocator.PC3Service).IsAvailable = true;
                        break;
                    case "security":
                        ((EnhancedSecurityService)ServiceLocator.EnhancedSecurityService).IsSecurityEnabled = true;
                        break;
                    case "pressure":
                        ((DiagnosticsService)ServiceLocator.DiagnosticsService).CurrentPressure = Number(f[0]);
                        break;
                    case "torch":
                        int axis = "xy".IndexOf(f[0], StringComparison.Ordinal);
                        Module1.TorchMinimum[axis] = Number(f[1]);
                        Module1.TorchMaximum[axis] = Number(f[2]);
                        break;
                    case "autosampler":
                        types.AddRange(f[0].Split(','));
                        ports.AddRange(f[1].Split(','));
                        tray = f[2];
                        maxZ = (int)Number(f[3]);
                        break;
                    case "trayfile":
                        trayFile = Path.Combine(folder, f[0]);
                        break;
                    case "method":
                        methodFile = Path.Combine(folder, f[0]);
                        ServiceLocator.MethodService.OpenMethod(methodFile);
                        break;
                    case "acquire":
                        acquisitions.Add(new[] { Number(f[0]), Number(f[1]) });
                        break;
                    case "tube":
                        tubes.Add(new Tube { Number = (int)Number(f[0]), X = Number(f[1]), Y = Number(f[2]) });
                        break;
                    case "fias":
                        fias.AddRange(f[0].Split(','));
                        break;
                    case "status":
                        SystemStatus.Report(f[0], f.Length > 1 ? f[1] : string.Empty);
                        break;
                    case "diagnostic":
                        diagnostics.Add(Diagnostic(f));
                        break;
                    case "reminder":
                        Module1.Reminders.Add(new ReminderRecord
                        {
                            Id = (int)Number(f[0]), Component = f[1], Description = f[2], Criteria = f[3], Unit = f[4],
                            CurrentValue = Number(f[5]),
                            AlertValue = Number(f[6]), DefaultAlertValue = Number(f[6]),
                            AlertThreshold = Number(f[7]), DefaultAlertThreshold = Number(f[7]),
                            IsAlertOn = f[8] == "1", DefaultIsAlertOn = f[8] == "1"
                        });
                        break;
                    default:
                        throw new InvalidDataException("unknown line: " + raw);
                }
            }

            // The probe's rinse and standby go to these tubes.
            if (!tubes.Any(t => t.Number == -1) || !tubes.Any(t => t.Number == -2))
            {
                throw new InvalidDataException("the tray needs a rinse (tube -1) and a standby (tube -2) line");
            }

            double maxSpeed = settings.IsGamaFamily ? 150 : 48;
            DeviceManager manager = DeviceManager.Instance;
            manager.IsInstrumentControlSession = true;
            manager.PlasmaController = new PlasmaController();
            manager.VacuumController = new SubsystemController();
            manager.ConeController = new SubsystemController();
            manager.PumpControllers[PumpTypes.DRALAREN_PUMP] = new PKIPumpController(maxSpeed);
            manager.PumpControllers[PumpTypes.RPFQ12] = new MiniPulsPumpController(maxSpeed);
            manager.CurrentPumpType = PumpTypes.DRALAREN_PUMP;
            manager.AutoSamplerControler = new AutoSamplerController(types, ports, tray, tubes, maxZ, trayFile);
            manager.FIASControler = new FIASController(fias);
            manager.DiagnosticsController = new DiagnosticsController(diagnostics);
            manager.SystemStatusController = SystemStatus;
            manager.MaintenanceController = new MaintenanceController();
            manager.TorchController = new InstrumentTorchController();
        }

        /// <summary>
        /// Runs the input's acquisitions one after the other, as the instrument application runs a sample
        /// batch: each, after its wait, hands the method file of the input to the external device UI
        /// (AutoSamplerViewModel.StoreMethodDataReference) and keeps DeviceManager.IsAcquiring on for its
        /// length. The panel verb calls it off the UI thread once the panel shows.
        /// </summary>
        public static void Acquire()
        {
            foreach (double[] acquisition in acquisitions)
            {
                Thread.Sleep(TimeSpan.FromSeconds(acquisition[0]));
                AutoSamplerViewModel.StoreMethodDataReference(new MethodInfoData(methodFile));
                DeviceManager.Instance.IsAcquiring = true;
                Thread.Sleep(TimeSpan.FromSeconds(acquisition[1]));
                DeviceManager.Instance.IsAcquiring = false;
            }
        }

        private static InstrumentDiagnosticsItem Diagnostic(string[] f)
        {
            InstrumentDiagnosticsItem item = new InstrumentDiagnosticsItem
            {
                SubSystem = f[0], Component = f[1], Status = f[2], IsFault = f[3] == "1",
                MinValue = Number(f[5]), MaxValue = Number(f[6]), DefaultStepValue = 1,
                AlertMessage = f.Length > 8 ? f[8] : null
            };
            string[] values = f[7].Split(',');
            if (f[4] == "numeric")
            {
                item.IsNumericType = true;
                item.CanOverride = true;
                item.OverrideType = DiagnosticOverrideType.NUMERIC_OVERRIDE;
                item.Override = new DiagnosticsNumericOverride { Value = Number(values[0]) };
            }
            else if (f[4] == "select")
            {
                DiagnosticsSelectOverride select = new DiagnosticsSelectOverride { Value = values[0] };
                foreach (string value in values.Skip(1))
                {
                    select.Values.Add(value);
                }
                item.CanOverride = true;
                item.OverrideType = DiagnosticOverrideType.SELECT_OVERRIDE;
                item.Override = select;
            }
            else
            {
                item.IsReadOnly = true;
                item.OverrideType = DiagnosticOverrideType.NO_OVERRIDE;
            }
            return item;
        }

        private static double Number(string text)
        {
            return double.Parse(text, CultureInfo.InvariantCulture);
        }
    }
}
