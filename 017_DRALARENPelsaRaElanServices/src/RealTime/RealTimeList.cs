/*
 * Wraps an observable collection of realtime checks so the list can be enumerated directly, while
 * change notifications come from Items.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DRALAREN.PelsaRa.ElanServices.RealTime
{
    /// <summary>
    /// A list of realtime checks.
    /// </summary>
    public class RealTimeList : IEnumerable<RealTime>
    {
        public ObservableCollection<RealTime> Items { get; private set; }

        public RealTimeList()
        {
            this.Items = new ObservableCollection<RealTime>();
        }

        public IEnumerator<RealTime> GetEnumerator()
        {
            // Enumeration reflects Items as it stands, so checks added through Items show up at
            // once.
            return this.Items.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
