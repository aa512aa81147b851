/*
 * Recursively searches a WPF visual tree for a named element of a given type.
 */
using System.Windows;
using System.Windows.Media;

namespace DRALAREN.PelsaRa.LogBook.Utility
{
    public class LogBookVisualTreeHelper
    {
        /// <summary>
        /// Depth-first: each child is tested before its own descendants, and the first match in
        /// that order is returned, or null if none. Children that are not FrameworkElements are
        /// skipped together with their subtrees.
        /// </summary>
        public static T FindVisualChildByName<T>(FrameworkElement parent, string name) 
          where T : FrameworkElement
        {
            int cnt = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < cnt; ++i)
            {
                var child = VisualTreeHelper.GetChild(parent, i) as FrameworkElement;
                if (child != null && child is T && child.Name == name)
                {
                    return child as T;
                }

                if (child != null)
                {
                    T descendant = FindVisualChildByName<T>(child, name);
                    if (descendant != null)
                    {
                        return descendant;
                    }
                }
            }
            return null;
        }
    }
}
