namespace DRALAREN.PelsaRa.HardwareConfiguration
{
    // ReSharper disable InconsistentNaming
    public class AltGasPfc : AltGas
    {
        /// <summary>
        /// Private, so instances come only from AltGas.Make, which also reflects on non-public
        /// constructors.
        /// </summary>
        private AltGasPfc()
        {
            _value = AltGasValue.Pfc;
        }
    }

    // ReSharper restore InconsistentNaming
}
