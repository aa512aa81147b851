/*
 * Pairs an evenly spaced x grid with sampled y values and finds the grid index nearest the curve's
 * y-weighted centroid.
 */
namespace Optimization
{
    public class Function
    {
        private readonly EvenStepX _x;
        private readonly SampleValues _y;

        public Function(EvenStepX x, SampleValues y)
        {
            _x = x;
            _y = y;
        }

        private double CentroidX()
        {
            double sumY = 0,  sumXY = 0;
            // Each interval adds both endpoints, so interior samples count twice and the two ends
            // once, like trapezoid weighting.
            for (int i = 0; i < _y.Count - 1; i++)
            {
                sumY += _y[i] + _y[i + 1];
                sumXY += _x[i] * _y[i] + _x[i + 1] * _y[i + 1];
            }
            // A zero or negative total weight falls back to the grid middle.
            if (sumY < double.Epsilon)
            {
                return _x.Middle();
            }
            return sumXY / sumY;
        }

        public int CentroidXIndex()
        {
            // Yields -1 when the centroid lies outside the grid.
            return _x.ClosestIndexFor(CentroidX());
        }
    }
}
