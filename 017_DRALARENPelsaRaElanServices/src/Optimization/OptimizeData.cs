/*
 * Groups the per-DAC optimization entries and tests two groups for equality by comparing their
 * entries one to one, returning 0 or -1.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DRALAREN.PelsaRa.ElanServices.Optimization
{
    public class OptimizeData : IComparable
    {
        public OptimizeData()
        {
            this.DacOptimizeData = new List<DacOptimizeDataData>();
        }

        /// <summary>
        /// Created empty in the constructor and replaceable only inside this class; callers add
        /// entries through the list.
        /// </summary>
        public IList<DacOptimizeDataData> DacOptimizeData { get; private set; }

        /// <summary>
        /// Entries are compared pairwise in DisplayName order. The result is 0 only when every pair
        /// compares equal.
        /// </summary>
        public int CompareTo(object obj)
        {
            var item = obj as OptimizeData;
            if ((this.DacOptimizeData == null && item.DacOptimizeData == null) || (this.DacOptimizeData.Count == 0 && item.DacOptimizeData.Count == 0))
            {
                return 0;
            }

            // OrderBy is stable, so entries that share a DisplayName keep their insertion order
            // and must have been added in the same order on both sides to pair up.
            var myData = this.DacOptimizeData.OrderBy(x => x.DisplayName).ToList();
            var itemData = item.DacOptimizeData.OrderBy(x => x.DisplayName).ToList();

            if (this.DacOptimizeData.Count != item.DacOptimizeData.Count)
            {
                return -1;
            }

            for (int i = 0; i < this.DacOptimizeData.Count; ++i)
            {
                if (myData[i].CompareTo(itemData[i]) != 0)
                {
                    return -1;
                }
            }
            return 0;
        }
    }
}
