/*
 * Concrete exhaust fan contact variant holding RoughPump, created only by ExhaustFanContact.Make
 * through reflection.
 */
namespace DRALAREN.PelsaRa.HardwareConfiguration
{
    // ReSharper disable InconsistentNaming
    public class ExhaustFanContactRoughPump : ExhaustFanContact
    {
        private ExhaustFanContactRoughPump()
        {
            _value = ExhaustFanContactValue.RoughPump;
        }
    }

    // ReSharper restore InconsistentNaming
}
