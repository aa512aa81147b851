using System;
using System.Collections.Generic;

namespace DRALAREN.PelsaRa.LogBook.Utility
{
    /// <summary>
    /// Equality given by a function. All items share one hash code, so that only the function
    /// decides.
    /// </summary>
    public class FuncEqualityComparer<T> : IEqualityComparer<T>
    {
        private readonly Func<T, T, bool> _equals;

        public FuncEqualityComparer(Func<T, T, bool> equals)
        {
            _equals = equals;
        }

        public bool Equals(T x, T y)
        {
            return _equals(x, y);
        }

        public int GetHashCode(T obj)
        {
            return 0;
        }
    }
}
