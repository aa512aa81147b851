namespace DRALAREN.PelsaRa.Utility
{
    /// <summary>
    /// The cell mode of a measurement. The upper-case and the mixed-case names are the same modes,
    /// and the standard mode is also the no-gas mode. None marks an unused channel.
    /// </summary>
    public enum Mode
    {
        None = 0,
        Std = 1,
        STD = Std,
        NoGas = Std,
        Drc = 2,
        DRC = Drc,
        Ked = 3,
        KED = Ked,
        Quantitative = 4
    }
}
