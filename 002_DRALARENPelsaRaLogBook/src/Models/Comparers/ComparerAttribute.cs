/*
 * Tags a comparer class with its ComparerType, which LogBookComparer reads to report a comparer's
 * type and to look one up.
 */
using System;

namespace DRALAREN.PelsaRa.LogBook.Models.Comparers
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    internal class ComparerAttribute : Attribute
    {
        public ComparerAttribute(ComparerType comparerType)
        {
            ComparerType = comparerType;
        }

        public ComparerType ComparerType { get; private set; }
    }
}
