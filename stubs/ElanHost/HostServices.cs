// Stand-in for the native instrument application's start-up: it fills the ServiceLocator (017)
// with 022's services and with the plain services of this host, and creates the sample panes.
using DRALAREN.PelsaRa.ElanServices;

namespace ElanHost
{
    /// <summary>
    /// What the instrument application hands in at start. Each verb that hosts a part calls Start
    /// first.
    /// </summary>
    public static unsafe class HostServices
    {
        /// <summary>Control ids of the sample panes' controls that 022 sets.</summary>
        public const int ManualSamplingCheckBox = 51041;
        public const int ToDatasetCheckBox = 180;
        public const int SampleIdBox = 181;

        public static void Start()
        {
            ServiceLocator.MethodService = new ElanMethodService();
            ServiceLocator.SamplingService = new ElanSamplingService();
            ServiceLocator.GlobalSettingsService = new GlobalSettingsService();
            ServiceLocator.EnhancedSecurityService = new EnhancedSecurityService();
            ServiceLocator.PlasmaService = new PlasmaService();
            ServiceLocator.PC3Service = new PC3Service();
            ServiceLocator.DiagnosticsService = new DiagnosticsService();
            Module1.MethodLoadedHandler = ElanMethodService.RaiseUseFiasChanged;

            Module1.hwndSampleBatchPane = Module1.CreateWindow(null, 0);
            Module1.CreateWindow(Module1.hwndSampleBatchPane, ManualSamplingCheckBox);
            Module1.hwndSampleManualPane = Module1.CreateWindow(null, 0);
            Module1.CreateWindow(Module1.hwndSampleManualPane, ToDatasetCheckBox);
            Module1.CreateWindow(Module1.hwndSampleManualPane, SampleIdBox);
        }
    }
}
