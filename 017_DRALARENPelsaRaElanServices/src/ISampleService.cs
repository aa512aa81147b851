namespace DRALAREN.PelsaRa.ElanServices
{
    /// <summary>
    /// Invalid is the first member, so default(SamplingResult) and an unset field read as Invalid.
    /// </summary>
    public enum SamplingResult
    {
        Invalid,
        Completed,
        Stopped,
        /// <summary>
        /// Set when a run starts, until the application reports how it ended.
        /// </summary>
        Unknown
    }

    public interface ISamplingService
    {
        bool IsAcqInProgress
        {
            get;
        }

        void OpenSample(string sampleFilePath);
        void SetUseManualSampling(bool useManualSampling);
        /// <summary>
        /// from and to give the range of samples to run. The result tells apart a run that
        /// completed and one that was stopped.
        /// </summary>
        SamplingResult StartSampling(int from, int to);
        void IsToDataSet(bool isChecked);
        void SetSampleID(string id);
        bool ValidAutosampler();
    }
}
