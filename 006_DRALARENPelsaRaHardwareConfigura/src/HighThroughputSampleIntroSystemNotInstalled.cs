/*
 * Concrete variant marking the high-throughput sample introduction system as not installed,
 * created only through the base class's reflective Make.
 */
namespace DRALAREN.PelsaRa.HardwareConfiguration
{
    // ReSharper disable InconsistentNaming
    public class HighThroughputSampleIntroSystemNotInstalled : HighThroughputSampleIntroSystem
    {
        private HighThroughputSampleIntroSystemNotInstalled()
        {
            _value = HighThroughputSampleIntroSystemValue.NotInstalled;
        }
    }

    // ReSharper restore InconsistentNaming
}
