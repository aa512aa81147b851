namespace CommonControls.Gases
{
    /// <summary>
    /// The cell gases. Undefined (-1) is the type an unused gas B carries.
    /// </summary>
    public enum GasEnum
    {
        Undefined = -1,
        NoGas = 0,
        Ammonia,
        Argon,
        CarbonDioxide,
        CarbonMonoxide,
        Fluoromethane,
        Helium,
        HeliumHydrogen,
        Hydrogen,
        Methane,
        Neon,
        NitricOxide,
        Nitrogen,
        NitrousOxide,
        Oxygen,
        Xenon
    }

    public static class GasEnumExtensions
    {
        /// <summary>
        /// The gas type number, as cell gas types are kept.
        /// </summary>
        public static int Value(this GasEnum gas)
        {
            return (int)gas;
        }
    }
}
