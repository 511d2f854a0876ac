/*
 * Emptiness checks that accept null for any sequence: null counts as empty, collections answer
 * from Count without being enumerated, and other sequences are asked for their first element only.
 */
using System.Collections.Generic;
using System.Linq;

namespace ExtensionMethods
{
    public static class IIEnumerableExtention
    {
        // null かもしれず中身が空かもしれない
        public static bool IsAny<T>(this IEnumerable<T> enumerable)
        {
            return !IsNullOrEmpty(enumerable);
        }

        // null かもしれず中身が空かもしれない
        public static bool IsNullOrEmpty<T>(this IEnumerable<T> enumerable)
        {
            if (enumerable == null)
            {
                return true; // null には何も含まれない
            }

            /* If this is a list, use the Count property.
             * The Count property represents the number of elements in the collection and does not have to enumerate the collection.
             * 
             * 遅延実行とか面倒です。
             */
            var collection = enumerable as ICollection<T>;
            if (collection != null)
            {
                return collection.Count < 1;
            }
            // Any() advances a lazy sequence by at most one element, so a generator is started but
            // not run to the end.
            return !enumerable.Any();
        }
    }
}
