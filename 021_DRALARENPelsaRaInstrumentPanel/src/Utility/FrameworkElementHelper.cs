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

            // Walks the logical parent chain and stops below a parent that is not a
            // FrameworkElement.
            while (element.Parent is FrameworkElement)
                element = (FrameworkElement)element.Parent;

            return element;
        }
    }
}
