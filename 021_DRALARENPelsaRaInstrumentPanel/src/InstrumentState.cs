namespace DRALAREN.PelsaRa.InstrumentPanel
{
    /// <summary>
    /// Where a subsystem stands in its start/stop cycle.
    /// </summary>
    public enum InstrumentState
    {
        Unknown,
        Off,
        Starting,
        On,
        Stopping,
        Failed
    }
}
