/*
 * Comparer registered for CheckRightOperator that ignores its left value and returns true whenever
 * the right value is non-zero, e.g. Compare(5, 0) is false and Compare(5, 2) is true.
 */
namespace DRALAREN.PelsaRa.LogBook.Models.Comparers
{
    [Comparer(ComparerType.CheckRightOperator)]
    public sealed class CheckRightOperatorComparer : LogBookComparer
    {
        public static LogBookComparer Instance = new CheckRightOperatorComparer();

        #region Public Methods and Operators

        public override bool Compare(double a, double b)
        {
            return b != 0;
        }

        #endregion

        #region Constructors and Destructor

        public CheckRightOperatorComparer()
        {
        }

        #endregion
    }
}
