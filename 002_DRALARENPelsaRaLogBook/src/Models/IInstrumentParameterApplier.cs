namespace DRALAREN.PelsaRa.LogBook.Models
{
    /// <summary>
    /// The instrument application's condition (.dac) and mass calibration (.tun) files, handed to
    /// InstrumentParameterManager.
    /// </summary>
    public interface IInstrumentParameterApplier
    {
        bool LoadConditionFile(string conditionFile);

        bool LoadMassCalFile(string massCalFile);

        void ApplyConditionFromPerformanceCheck(PerformanceCheck performanceCheck, bool saveToFile);

        void ApplyMassCalFromPerformanceCheck(PerformanceCheck performanceCheck, bool saveToFile);
    }
}
