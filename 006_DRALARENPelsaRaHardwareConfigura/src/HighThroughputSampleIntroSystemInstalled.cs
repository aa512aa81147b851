/*
 * Concrete variant marking the high-throughput sample introduction system as installed, created
 * only through the base class's reflective Make.
 */
namespace DRALAREN.PelsaRa.HardwareConfiguration
{
    // ReSharper disable InconsistentNaming
    public class HighThroughputSampleIntroSystemInstalled : HighThroughputSampleIntroSystem
    {
        private HighThroughputSampleIntroSystemInstalled()
        {
            _value = HighThroughputSampleIntroSystemValue.Installed;
        }
    }

    // ReSharper restore InconsistentNaming
}
