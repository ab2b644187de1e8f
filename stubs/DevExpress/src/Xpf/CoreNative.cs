// Stand-in for DevExpress WPF visual-tree helpers (DevExpress.Xpf.Core.Native): only the members this program calls.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace DevExpress.Xpf.Core.Native
{
    /// <summary>
    /// Searches the visual tree.
    /// </summary>
    public static class VisualTreeSearch
    {
        /// <summary>
        /// Returns the first element of type T at or below the given element (breadth first), or null.
        /// </summary>
        public static T FindElementByType<T>(this FrameworkElement element)
            where T : FrameworkElement
        {
            var queue = new Queue<DependencyObject>();
            queue.Enqueue(element);
            while (queue.Count > 0)
            {
                DependencyObject current = queue.Dequeue();
                if (current is T found)
                {
                    return found;
                }
                if (!(current is Visual))
                {
                    continue;
                }
                int count = VisualTreeHelper.GetChildrenCount(current);
                for (int i = 0; i < count; i++)
                {
                    queue.Enqueue(VisualTreeHelper.GetChild(current, i));
                }
            }
            return null;
        }
    }
}
