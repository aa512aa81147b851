using System.Collections.ObjectModel;
using System.Linq;
using DRALAREN.Lanritro.AcquisitionEnvironment.Models;

namespace DRALAREN.Lanritro.AcquisitionEnvironment.ViewModels
{
    /// <summary>
    /// Observable collection of channel types that can also be
    /// indexed by channel.
    /// </summary>
    public class ChannelCollection : ObservableCollection<ChannelType>
    {
        /// <summary>
        /// Returns the first entry with that channel, or null when none has it.
        /// </summary>
        new public ChannelType this[ChannelEnum channel] { get { return Items.FirstOrDefault(channelType => channelType.Type == channel); } }
    }
}
