using System;
using DRALAREN.PelsaRa.ElanServices;
using ElanHost;
using Xunit;

// The services live in statics (ServiceLocator, the application's globals): no two tests at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ElanServices.Tests
{
    /// <summary>
    /// The instrument application as ElanHost starts it; Dispose leaves no service, window or
    /// method behind.
    /// </summary>
    public sealed unsafe class Host : IDisposable
    {
        public Host()
        {
            HostServices.Start();
        }

        public void Dispose()
        {
            Module1.DestroyWindow(Module1.hwndSampleBatchPane);
            Module1.DestroyWindow(Module1.hwndSampleManualPane);
            Module1.hwndSampleBatchPane = null;
            Module1.hwndSampleManualPane = null;
            Module1.bSampleWriteToDataset = 0;
            Module1.SampleBatchHandler = null;
            Module1.MethodLoadedHandler = null;
            Module1.CloseFiles();
            ServiceLocator.MethodService = null;
            ServiceLocator.SamplingService = null;
            ServiceLocator.RealTimeService = null;
            ServiceLocator.GlobalSettingsService = null;
            ServiceLocator.EnhancedSecurityService = null;
            ServiceLocator.PlasmaService = null;
            ServiceLocator.PC3Service = null;
            ServiceLocator.DiagnosticsService = null;
        }
    }
}
