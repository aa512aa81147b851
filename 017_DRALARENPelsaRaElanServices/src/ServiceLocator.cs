/*
 * Holds one shared instance per service interface in static settable properties. An assignment
 * anywhere replaces the service for all later readers in the process, with no locking or change
 * notification. Readers must check each property for null before use, since the class comment
 * allows unavailable services to stay null.
 */
namespace DRALAREN.PelsaRa.ElanServices
{
    /// <summary>
    /// Centeral container for ElanServices. By design, this class will return "null" for services
    /// that are not available for the current communication channel.
    /// </summary>
    public static class ServiceLocator
    {
        public static IGlobalSettingsService GlobalSettingsService { get; set; }
        public static IPlasmaService PlasmaService { get; set; }
        public static IOptimizationService OptimizationService { get; set; }
        public static IConditionService ConditionService { get; set; }
        public static ICalibrationService CalibrationService { get; set; }
        public static IDiagnosticsService DiagnosticsService { get; set; }
        public static IDatasetService DatasetService { get; set; }
        public static IMethodService MethodService { get; set; }
        /// <summary>
        /// RealTimeService's interface comes from the RealTime namespace, alongside the list and
        /// serializer types there.
        /// </summary>
        public static RealTime.IRealTimeService RealTimeService { get; set; }
        public static ISamplingService SamplingService { get; set; }
        public static IAutosamplerService AutosamplerService { get; set; }
        public static IWinHelpService WinHelpService { get; set; }
        public static IPC3Service PC3Service { get; set; }
        public static IEnhancedSecurityService EnhancedSecurityService { get; set; }
        public static IAmvService AmvService { get; set; }
    }
}
