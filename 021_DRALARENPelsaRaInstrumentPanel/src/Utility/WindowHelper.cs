using System.Windows;
using System.Windows.Media;
using System.Windows.Interop;

namespace DRALAREN.PelsaRa.InstrumentPanel.Utility
{
    /// <summary>
    /// Window Helper class contains helper methods of the Window class.
    /// </summary>
    public static class WindowHelper
    {
        /// <summary>
        /// Setup the owner for a window
        /// </summary>
        /// <param name="window">The window which needs a owner</param>
        /// <param name="ownerElement">The owner element</param>
        public static void SetOwner(this Window window, Visual ownerElement)
        {
            if (window != null && ownerElement != null)
            {
                // Null when the owner visual is not yet shown in an HwndSource window; the window
                // then gets no owner.
                var ownerSource = PresentationSource.FromVisual(ownerElement) as HwndSource;
                var helper = new WindowInteropHelper(window);

                // Setting the Win32 owner keeps the window above the owner and lets it minimise
                // with it, even across WPF and Win32 boundaries.
                if (ownerSource != null)
                {
                    helper.Owner = ownerSource.Handle;
                }
            }
        }

    }
}
