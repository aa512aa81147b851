/*
 * Comparer registered for ComparerType.Greater: true only when a is strictly greater than b, so
 * equal values give false; its static Instance is what GetComparer returns.
 */
namespace DRALAREN.PelsaRa.LogBook.Models.Comparers
{
    [Comparer(ComparerType.Greater)]
    public sealed class GreaterComparer : LogBookComparer
    {
        public static LogBookComparer Instance = new GreaterComparer();

        #region Public Methods and Operators
        public override bool Compare(double a, double b)
        {
            return a > b;
        }

        #endregion

        #region Constructors and Destructor
        public GreaterComparer()
        {
        }

        #endregion
    }
}
