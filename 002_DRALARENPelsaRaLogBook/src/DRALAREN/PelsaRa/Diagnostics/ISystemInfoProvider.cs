namespace DRALAREN.PelsaRa.Diagnostics
{
    /// <summary>
    /// What the instrument application tells the log book about the system, through
    /// SystemInfo.SetSystemInfoProvider.
    /// </summary>
    public interface ISystemInfoProvider
    {
        bool IsUctType { get; }

        bool IsGamaX { get; }

        bool IsInstrumentControlSession { get; }

        string ReportOutputFolder { get; }

        string OptimizeFolder { get; }

        string TuningFolder { get; }
    }
}
