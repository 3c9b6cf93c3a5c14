using System;
using System.Collections.Generic;

namespace Caves
{
    /// <summary>
    /// Index search over any sequence, as List.FindIndex does for lists.
    /// </summary>
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Zero-based index of the first element that matches, or -1 when none does.
        /// </summary>
        public static int FindIndex<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            int index = 0;
            foreach (var item in source)
            {
                if (predicate(item))
                {
                    return index;
                }
                index++;
            }
            return -1;
        }

        public static int IndexOf<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            return source.FindIndex(predicate);
        }
    }
}
