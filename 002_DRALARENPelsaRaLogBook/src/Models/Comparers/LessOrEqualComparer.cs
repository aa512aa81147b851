/*
 * Comparer registered for ComparerType.LessOrEqual: true when a is below or equal to b, so
 * Compare(2, 2) is true; with NaN on either side the result is false.
 */
using System.Collections.Generic;

namespace DRALAREN.PelsaRa.LogBook.Models.Comparers
{
    [Comparer(ComparerType.LessOrEqual)]
    public sealed class LessOrEqualComparer : LogBookComparer
    {
        public static LogBookComparer Instance = new LessOrEqualComparer();

        #region Public Methods and Operators

        public override bool Compare(double a, double b)
        {
            return a <= b;
        }

        #endregion

        #region Constructors and Destructor

        public LessOrEqualComparer()
        {
        }

        #endregion
    }
}
