/*
 * Comparer registered for ComparerType.Less: true only when a is strictly below b, so Compare(2,
 * 2) is false; GetComparer hands out its static Instance.
 */
namespace DRALAREN.PelsaRa.LogBook.Models.Comparers
{
    [Comparer(ComparerType.Less)]
    public sealed class LessComparer : LogBookComparer
    {
        public static LogBookComparer Instance = new LessComparer();

        #region Public Methods and Operators

        public override bool Compare(double a, double b)
        {
            return a < b;
        }

        #endregion

        #region Constructors and Destructor

        public LessComparer()
        {
        }

        #endregion
    }
}
