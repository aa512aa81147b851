// Stand-in for Infragistics WPF (Infragistics.Windows.Utilities): visual tree helpers.
using System;
using System.Windows;
using System.Windows.Media;

namespace Infragistics.Windows
{
    public static class Utilities
    {
        /// <summary>
        /// The nearest element of the given type at or above the start element in the visual tree.
        /// </summary>
        public static DependencyObject GetAncestorFromType(DependencyObject descendant, Type type, bool allowSubclassOfType)
        {
            var current = descendant;
            while (current != null)
            {
                var currentType = current.GetType();
                if (currentType == type || (allowSubclassOfType && type.IsAssignableFrom(currentType)))
                {
                    return current;
                }

                current = current is Visual ? VisualTreeHelper.GetParent(current) : LogicalTreeHelper.GetParent(current);
            }

            return null;
        }
    }
}
