namespace DRALAREN.PelsaRa.InstrumentPanel
{
    /// <summary>
    /// The sample pumps the panel can drive; each name is also the key of its display name in the
    /// resources.
    /// </summary>
    public enum PumpTypes
    {
        DRALAREN_PUMP,
        GILSON_PUMP,
        RPFQ12
    }
}
