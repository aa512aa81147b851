namespace DRALAREN.PelsaRa.HardwareConfiguration
{
    // ReSharper disable InconsistentNaming
    public class ExhaustFanContactPlasma : ExhaustFanContact
    {
        /// <summary>
        /// Private, so only ExhaustFanContact.Make creates this, through reflection on non-public
        /// constructors.
        /// </summary>
        private ExhaustFanContactPlasma()
        {
            _value = ExhaustFanContactValue.Plasma;
        }
    }

    // ReSharper restore InconsistentNaming
}
