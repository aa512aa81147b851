/*
 * Concrete chiller contact variant holding NormallyOpen, created by ChillerContact.Make through
 * its private constructor.
 */
namespace DRALAREN.PelsaRa.HardwareConfiguration
{
    // ReSharper disable InconsistentNaming
    public class ChillerContactNormallyOpen : ChillerContact
    {
        private ChillerContactNormallyOpen()
        {
            _value = ChillerContactValue.NormallyOpen;
        }
    }

    // ReSharper restore InconsistentNaming
}
