using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace FendaVia.Em2s
{
    /// <summary>
    /// Provides extension methods for collections.
    /// </summary>
    internal static class CollectionExtensions
    {
        /// <summary>
        /// Copies the provided <paramref name="items"/> into a <see cref="ReadOnlyCollection{T}"/>.
        /// </summary>
        /// <typeparam name="T"> The type of the items. </typeparam>
        /// <param name="items"> The items to copy. </param>
        /// <returns> The read-only collection of the <paramref name="items"/>. </returns>
        public static ReadOnlyCollection<T> ToReadOnlyCollection<T>(this IReadOnlyList<T> items)
        {
            return new ReadOnlyCollection<T>(items.ToList());
        }

        /// <summary>
        /// Adds the provided <paramref name="items"/> to the end of the <paramref name="collection"/>.
        /// </summary>
        /// <typeparam name="T"> The type of the items. </typeparam>
        /// <param name="collection"> The collection to add to. </param>
        /// <param name="items"> The items to add. </param>
        public static void AddRange<T>(this Collection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                collection.Add(item);
            }
        }
    }
}
