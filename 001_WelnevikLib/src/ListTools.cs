using System.Collections.Generic;
using System.Linq;

namespace Welnevik.Lib
{
    /// <summary>
    /// Helpers for comparing lists.
    /// </summary>
    public static class ListTools
    {
        /// <summary>
        /// True when both are null, or both hold the same number of elements and each equals the
        /// one at the same position (Equals).
        /// </summary>
        public static bool EqualList<T>(IEnumerable<T> list1, IEnumerable<T> list2)
        {
            if (list1 == null || list2 == null)
                return list1 == null && list2 == null;

            return list1.SequenceEqual(list2);
        }
    }
}
