using System.ComponentModel;
using System.Windows;

namespace DRALAREN.PelsaRa.InstrumentPanel.Utility
{
    /// <summary>
    /// Desinger helper class easing designe mode implementatoin.
    /// </summary>
    static class DesignerHelper
    {
        /// <summary>
        /// Cached after the first read, so the design-mode check runs once per process.
        /// </summary>
        private static bool? _bIsInDesignMode;
        /// <summary>
        /// Checkes if in deisgin mode.
        /// </summary>
        public static bool IsInDesignMode
        {
            get
            {
                if (!_bIsInDesignMode.HasValue)
                {
                    // The designer sets the default of IsInDesignModeProperty on FrameworkElement,
                    // so reading that default tells whether this runs in the designer.
                    DependencyPropertyDescriptor desc = DependencyPropertyDescriptor.FromProperty(DesignerProperties.IsInDesignModeProperty, typeof(FrameworkElement));
                    _bIsInDesignMode = (bool)desc.Metadata.DefaultValue;
                }
                return _bIsInDesignMode.Value;
            }
        }
    }
}
