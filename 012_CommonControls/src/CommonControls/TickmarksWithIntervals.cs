/*
 * Supplies chart tick values that split the visible axis range into Intervals equal steps, with no
 * minor ticks. Initialize must run before MajorValues so that First and Last hold the range.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Infragistics.Controls.Charts;

namespace CommonControls
{
    public class TickmarksWithIntervals : TickmarkValues
    {
        protected double First = 0;
        protected double Last = 0;

        public Int32 Intervals { get; set; }

        public override void Initialize(TickmarkValuesInitializationParameters initializationParameters)
        {
            base.Initialize(initializationParameters);
            this.First = initializationParameters.VisibleMinimum;
            this.Last = initializationParameters.VisibleMaximum;
        }

        public override IEnumerable<double> MinorValues()
        {
            return new System.Windows.Media.DoubleCollection();
        }

        public override IEnumerable<double> MajorValues()
        {
            double current = this.First;
            double increment = (this.Last - this.First) / this.Intervals;
            for (int i = 1; current <= this.Last; i++)
            {
                yield return current;
                // The last step jumps straight to Last, so rounding cannot lose the final tick.
                // For example, the range 0..10 with Intervals 4 yields 0, 2.5, 5, 7.5 and 10.
                current = (i == this.Intervals) ? this.Last : this.First + i * increment;
            }
        }
    }
}
