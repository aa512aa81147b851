/*
 * Provides a fixed palette of twelve chart colors and a matching brush for each, built once in the
 * static constructor. Colors and SolidColorBrushes keep one order, so index i in either list names
 * the same color. GetNextSolidColorBrush hands the brushes out in turn, using one counter shared
 * by every caller.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Media;

namespace CommonControls
{
    public class ChartPalette
    {
        /// <summary>
        /// Gets the list of available colors.
        /// </summary>
        public static readonly ReadOnlyCollection<System.Windows.Media.Color> Colors;

        /// <summary>
        /// Gets the list of available solid color brushes.
        /// </summary>
        public static readonly ReadOnlyCollection<SolidColorBrush> SolidColorBrushes;

        static ChartPalette()
        {
            List<System.Windows.Media.Color> colors = new List<System.Windows.Media.Color>{
                System.Windows.Media.Color.FromRgb(184, 18, 52),
				System.Windows.Media.Color.FromRgb(0, 115, 99),
				System.Windows.Media.Color.FromRgb(235, 182, 0),
				System.Windows.Media.Color.FromRgb(79, 11, 123),
				System.Windows.Media.Color.FromRgb(157, 81, 22),
				System.Windows.Media.Color.FromRgb(169, 0, 97),
				System.Windows.Media.Color.FromRgb(0, 105, 60),
				System.Windows.Media.Color.FromRgb(233, 131, 0),
				System.Windows.Media.Color.FromRgb(106, 64, 97),
				System.Windows.Media.Color.FromRgb(199, 153, 0),
				System.Windows.Media.Color.FromRgb(125, 0, 99),
				System.Windows.Media.Color.FromRgb(106, 127, 16)
            };
            // Builds one brush per color in the same order, so both lists stay index-aligned.
            var brushes = new List<SolidColorBrush>();
            foreach (System.Windows.Media.Color color in colors)
            {
                brushes.Add(new SolidColorBrush(color));
            }
            Colors = new ReadOnlyCollection<System.Windows.Media.Color>(colors);
            SolidColorBrushes = new ReadOnlyCollection<SolidColorBrush>(brushes);
        }

        static int _currentIndex = 0;
        public static SolidColorBrush GetNextSolidColorBrush()
        {
            // The modulo wraps the counter over the twelve brushes: calls 1 to 12 return indexes 0
            // to 11, and the 13th call returns index 0 again. The same brush instances are reused
            // on every round, so changing one affects every place that holds it.
            return SolidColorBrushes[_currentIndex++ % SolidColorBrushes.Count];
        }

    }
}
