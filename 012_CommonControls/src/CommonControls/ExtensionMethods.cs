/*
 * Builds a new list holding each item's Clone result in the same order; how deep each copy goes is
 * up to the item's Clone.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CommonControls
{
    public static class ExtensionMethods
    {
        public static List<T> Clone<T>(this IEnumerable<T> collection) where T : ICloneable
        {
            return (from item in collection select (T)item.Clone()).ToList();
        }
    }
}
