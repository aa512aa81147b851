/*
 * Enumerates chiller contact polarity; NormallyClosed is 0 and NormallyOpen is 1.
 */
namespace DRALAREN.PelsaRa.HardwareConfiguration
{
    public enum ChillerContactValue { NormallyClosed=0, NormallyOpen }
}
