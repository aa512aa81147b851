namespace DRALAREN.Lanritro.AcquisitionEnvironment.Models
{
    /// <summary>
    /// A channel with its display name, an entry of an item's channel choices.
    /// </summary>
    public class ChannelType
    {
        public ChannelType(ChannelEnum channel, string channelString)
        {
            Type = channel;
            ChannelString = channelString;
        }

        public ChannelEnum Type { get; private set; }

        public string ChannelString { get; private set; }
    }
}
