/*
 * Concrete chiller contact variant holding NormallyClosed, created by ChillerContact.Make through
 * its private constructor.
 */
namespace DRALAREN.PelsaRa.HardwareConfiguration
{
    // ReSharper disable InconsistentNaming
    public class ChillerContactNormallyClosed : ChillerContact
    {
        private ChillerContactNormallyClosed()
        {
            _value = ChillerContactValue.NormallyClosed;
        }
    }

    // ReSharper restore InconsistentNaming
}
