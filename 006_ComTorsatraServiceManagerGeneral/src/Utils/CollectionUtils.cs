using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Com.Torsatra.ServiceManager.Utils
{
    /// <summary>
    /// Checks on collections that treat null like an empty collection.
    /// </summary>
    public static class CollectionUtils
    {
        /// <summary>
        /// True for null or for a collection without elements.
        /// </summary>
        public static bool IsEmpty<T>(ICollection<T> collection)
        {
            return collection == null || collection.Count == 0;
        }

        /// <summary>
        /// True when both hold the same elements in the same order; null and empty count as the same.
        /// </summary>
        public static bool AreIdentical<T>(IReadOnlyCollection<T> first, IReadOnlyCollection<T> second)
        {
            if (first == null || first.Count == 0)
            {
                return second == null || second.Count == 0;
            }

            if (second == null || first.Count != second.Count)
            {
                return false;
            }

            return first.SequenceEqual(second);
        }

        /// <summary>
        /// True when both hold equal elements in the same order; null counts as empty.
        /// </summary>
        public static bool SequenceEqual<T>(IEnumerable<T> first, IEnumerable<T> second)
        {
            return (first ?? Enumerable.Empty<T>()).SequenceEqual(second ?? Enumerable.Empty<T>());
        }

        /// <summary>
        /// The first element; default when there is none.
        /// </summary>
        public static T GetFirstElement<T>(this IEnumerable<T> collection)
        {
            return collection.FirstOrDefault();
        }

        /// <summary>
        /// The first element as a T, for a collection of objects; default when there is none.
        /// </summary>
        public static T GetFirstElement<T>(this IEnumerable collection)
        {
            return collection.Cast<T>().FirstOrDefault();
        }
    }
}
