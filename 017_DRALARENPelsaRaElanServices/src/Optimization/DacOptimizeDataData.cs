/*
 * Collects optimization values for one DAC, keyed by mode and then by gas name, and decides
 * whether two such collections are identical. AddValue builds the nested dictionaries on demand.
 * CompareTo checks the DAC id, display name and unit before walking both mode maps in key order.
 * The comparison reports only 0 for equal or -1 for any difference, so it works as an equality
 * test rather than an ordering.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DRALAREN.PelsaRa.ElanServices.Optimization
{
    public class DacOptimizeDataData : IComparable
    {
        public DacOptimizeDataData()
        {
        }

        public string DisplayName { get; set; }
        public string Unit { get; set; }
        public int DacId { get; set; }
        /// <summary>
        /// Null until the first AddValue call; the outer key is the mode and the inner key is the
        /// gas name.
        /// </summary>
        public Dictionary<int, Dictionary<string, double>> Values { get; private set; }

        public void AddValue(int mode, string gas, double value)
        {
            if (Values == null)
            {
                Values = new Dictionary<int, Dictionary<string, double>>();
            }

            if (!Values.ContainsKey(mode))
            {
                Values[mode] = new Dictionary<string, double>();
            }

            // A repeated mode and gas pair overwrites the earlier value instead of adding a second
            // entry.
            Values[mode][gas] = value;
        }

        public int CompareTo(object obj)
        {
            // obj must be a DacOptimizeDataData; any other type leaves item null, and the next
            // line then throws.
            var item = obj as DacOptimizeDataData;
            if (DacId != item.DacId || DisplayName != item.DisplayName || Unit != item.Unit)
            {
                return -1;
            }

            // A null map and an empty map count as different; only matching states on both sides
            // return 0 here.
            if ((Values == null && item.Values == null) || (Values != null && item.Values != null && Values.Count == 0 && item.Values.Count == 0))
            {
                return 0;
            }

            if (Values == null || item.Values == null || Values.Count != item.Values.Count)
            {
                return -1;
            }

            var myValues = Values.OrderBy(x => x.Key).ToList();
            var itemValues = item.Values.OrderBy(x => x.Key).ToList();

            // Mode entries are paired by their position in key order. Keys must match, and every
            // gas value must match exactly.
            for (int i = 0; i < Values.Count; ++i)
            {
                var myValue = myValues.ElementAt(i);
                var itemValue = itemValues.ElementAt(i);

                if (myValue.Key != itemValue.Key)
                {
                    return -1;
                }

                var myDic = myValue.Value;
                var itemDic = itemValue.Value;
                if (myDic != null || itemDic != null)
                {
                    // compare my dictionary with other dictionary
                    if (myDic.Count != 0 || itemDic.Count != 0)
                    {
                        if (myDic.Count != itemDic.Count)
                        {
                            return -1;
                        }

                        var myGas = myDic.OrderBy(x => x.Key).ToList();
                        var itemGas = itemDic.OrderBy(x => x.Key).ToList();

                        for (int j = 0; j < myDic.Count; ++j)
                        {
                            var myKeyValue = myGas.ElementAt(j);
                            var itemKeyValue = itemGas.ElementAt(j);

                            // Values are compared with exact double equality, so 0.5 against
                            // 0.50001 for the same gas makes the whole DAC differ.
                            if (myKeyValue.Key != itemKeyValue.Key || myKeyValue.Value != itemKeyValue.Value)
                            {
                                return -1;
                            }
                        }
                    }
                }
            }

            return 0;
        }
    }
}
