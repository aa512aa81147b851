namespace CommonControls
{
    /// <summary>
    /// The instrument models. PelsaraRegistry.GetInstrumentModel reads the Pelsara and Gama ones
    /// from the registry; the I_Series ones are handed in by the instrument application.
    /// </summary>
    public enum InstrumentType
    {
        Gama,
        GamaX,
        PelsaraSD,
        PelsaraX,
        PelsaraQ,
        I_SeriesQ,
        I_SeriesSQ,
        I_SeriesSQplus,
        I_SeriesQQQ,
        I_SeriesQQQplus
    }
}
