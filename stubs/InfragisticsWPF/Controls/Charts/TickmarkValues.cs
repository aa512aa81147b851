// Stand-in for Infragistics WPF (Infragistics.Controls.Charts.TickmarkValues): an axis's tick positions,
// worked out from the visible range handed to Initialize.
using System.Collections.Generic;

namespace Infragistics.Controls.Charts
{
    public class TickmarkValuesInitializationParameters
    {
        public double VisibleMinimum { get; set; }

        public double VisibleMaximum { get; set; }
    }

    public abstract class TickmarkValues
    {
        public virtual void Initialize(TickmarkValuesInitializationParameters initializationParameters)
        {
        }

        public abstract IEnumerable<double> MajorValues();

        public abstract IEnumerable<double> MinorValues();
    }
}
