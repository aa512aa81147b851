/*
 * Tests equality of single IComparable values or of whole lists, with 0 meaning equal. The list
 * form returns only 0 or -1, and two nulls or two empty lists are equal, but null against empty is
 * not.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DRALAREN.PelsaRa.ElanServices.Optimization
{
    public class ConfigComparer<T> where T : IComparable
    {
        public static int Compare(List<T> x, List<T> y)
        {
            if ((x == null && y == null) || (x != null && y != null && x.Count == 0 && y.Count == 0))
            {
                return 0;
            }
            else if (x == null || y == null || x.Count != y.Count)
            {
                return -1;
            }

            // Both lists are sorted in place, so the caller's lists are reordered; after sorting,
            // equal contents in any order pair up index by index.
            x.Sort();
            y.Sort();

            for (int i = 0; i < x.Count; ++i)
            {
                if (x[i].CompareTo(y[i]) != 0)
                {
                    return -1;
                }
            }
            return 0;
        }

        public static int Compare(T x, T y)
        {
            if (x == null && y == null)
            {
                return 0;
            }
            else if (x == null || y == null)
            {
                return -1;
            }
            return x.CompareTo(y);
        }
    }
}
