/*
 * Models an evenly spaced x grid from its start, step and point count, computing positions on
 * demand rather than storing them.
 */
using System;

namespace Optimization
{
    public class EvenStepX
    {
        private readonly double _start;
        private readonly double _step;
        private readonly int _stepsNo;
        private double End { get { return _start + (_stepsNo - 1)*_step; } }

        public EvenStepX(double start, double step, int stepsNo)
        {
            _start = start;
            _step = step;
            _stepsNo = stepsNo;
        }

        public double this[int i]
        {
            get { return _start + i * _step; }
        }

        public double Middle()
        {
            // Integer division picks the upper middle for even counts: 4 or 5 points both give
            // index 2.
            return _start + (_stepsNo / 2) * _step;
        }

        public int ClosestIndexFor(double value)
        {
            if (value < _start || value > End)
            {
                return -1;
            }
            // Rounds to the nearest grid index, halves away from zero; with start 0, step 0.5,
            // value 1.3 gives 2.6, so index 3.
            return (int)Math.Round((value - _start) / _step, MidpointRounding.AwayFromZero);
        }
    }
}
