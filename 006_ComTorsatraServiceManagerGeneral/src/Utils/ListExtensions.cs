using System.Collections.Generic;

namespace Com.Torsatra.ServiceManager.Utils
{
    /// <summary>
    /// Position helpers for ordered lists of rows: neighbours, moving a row and inserting after a row.
    /// </summary>
    public static class ListExtensions
    {
        /// <summary>
        /// True when the item is the first element of a non-empty list.
        /// </summary>
        public static bool IsFirst<T>(this IList<T> items, T item)
        {
            return items.Count > 0 && items.IndexOf(item) == 0;
        }

        /// <summary>
        /// True when the item is the last element of a non-empty list.
        /// </summary>
        public static bool IsLast<T>(this IList<T> items, T item)
        {
            return items.Count > 0 && items.IndexOf(item) == items.Count - 1;
        }

        /// <summary>
        /// The element before the item, or default when the item is first or not in the list.
        /// </summary>
        public static T PrevItem<T>(this IList<T> items, T item)
        {
            var index = items.IndexOf(item);
            return index > 0 ? items[index - 1] : default(T);
        }

        /// <summary>
        /// The element after the item, or default when the item is last or not in the list.
        /// </summary>
        public static T NextItem<T>(this IList<T> items, T item)
        {
            var index = items.IndexOf(item);
            return index >= 0 && index < items.Count - 1 ? items[index + 1] : default(T);
        }

        /// <summary>
        /// Inserts the new item right after prevItem; when prevItem is not in the list the new item goes first.
        /// </summary>
        public static void Insert<T>(this IList<T> items, T prevItem, T newItem)
        {
            items.Insert(items.IndexOf(prevItem) + 1, newItem);
        }

        /// <summary>
        /// Swaps the item with the one before it; the first item or a missing one stays put.
        /// </summary>
        public static void MoveUp<T>(this IList<T> items, T item)
        {
            var index = items.IndexOf(item);
            if (index <= 0)
            {
                return;
            }

            items.RemoveAt(index);
            items.Insert(index - 1, item);
        }

        /// <summary>
        /// Swaps the item with the one after it; the last item or a missing one stays put.
        /// </summary>
        public static void MoveDown<T>(this IList<T> items, T item)
        {
            var index = items.IndexOf(item);
            if (index < 0 || index >= items.Count - 1)
            {
                return;
            }

            items.RemoveAt(index);
            items.Insert(index + 1, item);
        }
    }
}
