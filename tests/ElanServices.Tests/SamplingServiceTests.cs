/*
 * Drives the sampling service inside a Host and checks the application state it changes: check
 * boxes on the batch and manual panes, the write-to-dataset flag, and the result StartSampling
 * takes from the application's batch handler.
 */
using DRALAREN.PelsaRa.ElanServices;
using ElanHost;
using Xunit;

namespace ElanServices.Tests
{
    public unsafe class SamplingServiceTests
    {
        [Fact]
        public void ManualSamplingAndToDatasetSetTheHostsCheckBoxes()
        {
            using (new Host())
            {
                ISamplingService sampling = ServiceLocator.SamplingService;
                sampling.SetUseManualSampling(true);
                sampling.IsToDataSet(true);
                // IsDlgButtonChecked returns 1 for a checked box and 0 for an unchecked one, hence
                // the uint literals.
                Assert.Equal(1u, Module1.IsDlgButtonChecked(Module1.hwndSampleBatchPane, HostServices.ManualSamplingCheckBox));
                Assert.Equal(1u, Module1.IsDlgButtonChecked(Module1.hwndSampleManualPane, HostServices.ToDatasetCheckBox));
                Assert.Equal(1, Module1.bSampleWriteToDataset);

                sampling.SetUseManualSampling(false);
                sampling.IsToDataSet(false);
                Assert.Equal(0u, Module1.IsDlgButtonChecked(Module1.hwndSampleBatchPane, HostServices.ManualSamplingCheckBox));
                Assert.Equal(0u, Module1.IsDlgButtonChecked(Module1.hwndSampleManualPane, HostServices.ToDatasetCheckBox));
                Assert.Equal(0, Module1.bSampleWriteToDataset);
            }
        }

        [Fact]
        public void StartSamplingReturnsTheResultTheApplicationSetsAndUnknownWithoutOne()
        {
            using (new Host())
            {
                ISamplingService sampling = ServiceLocator.SamplingService;
                bool acquiring = false;
                // The handler takes the place of the application's batch run: it records whether
                // acquisition was flagged during the call and sets the result that StartSampling
                // returns.
                Module1.SampleBatchHandler = (from, to) =>
                {
                    acquiring = sampling.IsAcqInProgress;
                    ElanSamplingService.SetSamplingResult(SamplingResult.Stopped);
                };
                Assert.Equal(SamplingResult.Stopped, sampling.StartSampling(1, 3));
                Assert.True(acquiring);
                Assert.False(sampling.IsAcqInProgress);

                Module1.SampleBatchHandler = (from, to) => { };
                // A handler that sets nothing yields Unknown even though the previous run set
                // Stopped, so the result is cleared for each start.
                Assert.Equal(SamplingResult.Unknown, sampling.StartSampling(1, 3));
            }
        }
    }
}
