namespace DRALAREN.Lanritro.AcquisitionEnvironment.Models
{
    /// <summary>
    /// The gas channel an acquisition environment uses. The order counts: the channel rules compare
    /// channels, and NoChannel is the default.
    /// </summary>
    public enum ChannelEnum
    {
        NoChannel = 0,
        ChannelA,
        ChannelB,
        ChannelC
    }
}
