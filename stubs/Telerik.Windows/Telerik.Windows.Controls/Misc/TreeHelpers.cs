// Stand-in for Telerik's WPF controls: extension methods that search the visual tree.
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Telerik.Windows.Controls
{
    public static class ParentOfTypeExtensions
    {
        /// <summary>
        /// The nearest ancestor of type T (in the visual tree, else the logical tree), or null.
        /// </summary>
        public static T ParentOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            DependencyObject current = GetParent(element);
            while (current != null && !(current is T))
            {
                current = GetParent(current);
            }

            return current as T;
        }

        internal static DependencyObject GetParent(DependencyObject element)
        {
            if (element == null)
            {
                return null;
            }

            if (element is Visual || element is System.Windows.Media.Media3D.Visual3D)
            {
                var parent = VisualTreeHelper.GetParent(element);
                if (parent != null)
                {
                    return parent;
                }
            }

            return LogicalTreeHelper.GetParent(element);
        }
    }

    public static class ChildrenOfTypeExtensions
    {
        /// <summary>
        /// All descendants of type T in the visual tree, nearest first.
        /// </summary>
        public static IEnumerable<T> ChildrenOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            var queue = new Queue<DependencyObject>();
            queue.Enqueue(element);
            while (queue.Count > 0)
            {
                var current = queue.Dequeue();
                if (!(current is Visual || current is System.Windows.Media.Media3D.Visual3D))
                {
                    continue;
                }

                int count = VisualTreeHelper.GetChildrenCount(current);
                for (int i = 0; i < count; i++)
                {
                    var child = VisualTreeHelper.GetChild(current, i);
                    if (child is T match)
                    {
                        yield return match;
                    }

                    queue.Enqueue(child);
                }
            }
        }

        /// <summary>
        /// The first descendant of type T, or null.
        /// </summary>
        public static T FindChildByType<T>(this DependencyObject element) where T : DependencyObject
        {
            return element.ChildrenOfType<T>().FirstOrDefault();
        }
    }
}
