using System.Windows;

namespace DRALAREN.PelsaRa.InstrumentPanel.Utility
{
    /// <summary>
    /// Expose some help methods for framework element object
    /// </summary>
    public static class FrameworkElementHelper
    {
        /// <summary>
        /// Find the root xaml element in a xaml document.
        /// </summary>
        /// <param name="element">Any element within the context tree</param>
        /// <returns>The root xaml element</returns>
        public static FrameworkElement FindRootElement(this FrameworkElement element)
        {
            if (element == null)
                return null;

            // Walks the logical parent chain; a parent that is not a FrameworkElement becomes
            // null, and reading its Parent then throws.
            while (element.Parent != null)
                element = element.Parent as FrameworkElement;

            return element as FrameworkElement;
        }
    }
}
