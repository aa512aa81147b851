/*
 * Scales samples by their range, max minus min, without shifting them, so results need not fall
 * within 0 to 1.
 */
using System.Collections.ObjectModel;
using System.Linq;

namespace Optimization
{
    public class Normalization
    {
        public static ReadOnlyCollection<double> Normalize(ReadOnlyCollection<double> y)
        {
            double normalizationFactor = NormalizationFactor(y);
            if (normalizationFactor == 0)
            {
                // A constant series has zero range and is returned unchanged.
                normalizationFactor = 1;
            }

            // For {2, 4, 6} the factor is 4, giving {0.5, 1, 1.5}.
            return (from element in y select element/normalizationFactor).ToList().AsReadOnly();
        }

        public static double NormalizationFactor(ReadOnlyCollection<double> y)
        {
            return y.Max() - y.Min();
        }
    }
}
