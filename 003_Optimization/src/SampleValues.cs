/*
 * Wraps a read-only list of y samples, exposing only indexed reads and the count, which Function
 * uses for its centroid sums.
 */
using System.Collections.ObjectModel;

namespace Optimization
{
    public class SampleValues
    {
        private readonly ReadOnlyCollection<double> _y;

        public SampleValues(ReadOnlyCollection<double> y)
        {
            _y = y;
        }

        public double this[int i]
        {
            get { return _y[i]; }
        }

        public int Count
        {
            get { return _y.Count; }
        }
    }
}
