namespace DRALAREN.PelsaRa.HardwareConfiguration
{
    // ReSharper disable InconsistentNaming
    public class AltGasDefault : AltGas
    {
        /// <summary>
        /// Private, so instances come only from AltGas.Make, which also reflects on non-public
        /// constructors.
        /// </summary>
        private AltGasDefault()
        {
            _value = AltGasValue.Default;
        }
    }

    // ReSharper restore InconsistentNaming
}
