namespace DRALAREN.PelsaRa.HardwareConfiguration
{
    // ReSharper disable InconsistentNaming
    public class AltGasMfc : AltGas
    {
        /// <summary>
        /// Private, so instances come only from AltGas.Make, which also reflects on non-public
        /// constructors.
        /// </summary>
        private AltGasMfc()
        {
            _value = AltGasValue.Mfc;
        }
    }

    // ReSharper restore InconsistentNaming
}
