/*
 * Extension helpers that find an element's topmost logical FrameworkElement and make a WPF window
 * owned by a visual's native host window.
 */
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;

namespace DRALAREN.PelsaRa.Utility
{
    public static class FrameworkElementHelper
    {
        public static FrameworkElement FindRootElement(this FrameworkElement element)
        {
            if (element == null)
            {
                return null;
            }

            var result = element;

            // Follows the logical Parent, stopping at the first parent that isn't a
            // FrameworkElement; a null element gives null.
            while (result.Parent is FrameworkElement)
            {
                result = (FrameworkElement)result.Parent;
            }

            return result;
        }
    }

    public static class WindowHelper
    {
        public static void SetOwner(this Window window, Visual ownerElement)
        {
            if (window != null && ownerElement != null)
            {
                var ownerWindow = PresentationSource.FromVisual(ownerElement) as HwndSource;
                if (ownerWindow != null)
                {
                    // Setting Owner through the helper applies to the window itself. Nothing
                    // happens if the visual has no HwndSource.
                    var helper = new WindowInteropHelper(window) { Owner = ownerWindow.Handle };
                }
            }
        }
    }
}
