namespace DRALAREN.PelsaRa.InstrumentPanel
{
    /// <summary>
    /// Whether a subsystem is off or on; Off is the default.
    /// </summary>
    public enum InstrumentState
    {
        Off,
        On
    }
}
