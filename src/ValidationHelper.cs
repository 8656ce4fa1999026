using System;
using System.Collections.Generic;
using System.Linq;

namespace FendaVia.Em2s
{
    /// <summary>
    /// Provides static methods to validate arguments.
    /// </summary>
    internal static class ValidationHelper
    {
        /// <summary>
        /// Throws an <see cref="ArgumentNullException"/> if the provided <paramref name="value"/> is <see langword="null"/>.
        /// </summary>
        /// <param name="value"> The value to validate. </param>
        /// <param name="parameterName"> The name of the parameter. </param>
        public static void IsNotNull(object value, string parameterName)
        {
            if (value == null)
            {
                throw new ArgumentNullException(parameterName);
            }
        }

        /// <summary>
        /// Throws if the provided <paramref name="value"/> is <see langword="null"/>, empty or white space.
        /// </summary>
        /// <param name="value"> The value to validate. </param>
        /// <param name="parameterName"> The name of the parameter. </param>
        public static void IsNotNullOrWhiteSpace(string value, string parameterName)
        {
            IsNotNull(value, parameterName);
            if (string.IsNullOrWhiteSpace(value))
            {
                throw new ArgumentException(null, parameterName);
            }
        }

        /// <summary>
        /// Throws an <see cref="ArgumentOutOfRangeException"/> if the provided <paramref name="id"/> is <see cref="Guid.Empty"/>.
        /// </summary>
        /// <param name="id"> The id to validate. </param>
        /// <param name="parameterName"> The name of the parameter. </param>
        public static void IsValidId(Guid id, string parameterName)
        {
            if (id == Guid.Empty)
            {
                throw new ArgumentOutOfRangeException(parameterName, id, null);
            }
        }

        /// <summary>
        /// Throws an <see cref="ArgumentOutOfRangeException"/> if the provided database <paramref name="id"/> isn't positive.
        /// </summary>
        /// <param name="id"> The id to validate. </param>
        /// <param name="parameterName"> The name of the parameter. </param>
        public static void IsValidId(int id, string parameterName)
        {
            if (id <= 0)
            {
                throw new ArgumentOutOfRangeException(parameterName, id, null);
            }
        }

        /// <summary>
        /// Throws an <see cref="ArgumentOutOfRangeException"/> if the provided <paramref name="value"/> isn't defined in its enumeration.
        /// </summary>
        /// <typeparam name="TEnum"> The enumeration type. </typeparam>
        /// <param name="value"> The value to validate. </param>
        /// <param name="parameterName"> The name of the parameter. </param>
        public static void IsDefined<TEnum>(TEnum value, string parameterName)
            where TEnum : struct, Enum
        {
            if (!Enum.IsDefined(value))
            {
                throw new ArgumentOutOfRangeException(parameterName, value, null);
            }
        }

        /// <summary>
        /// Throws if the provided <paramref name="items"/> is <see langword="null"/> or holds a <see langword="null"/> item.
        /// </summary>
        /// <typeparam name="T"> The type of the items. </typeparam>
        /// <param name="items"> The items to validate. </param>
        /// <param name="parameterName"> The name of the parameter. </param>
        public static void AllItemsAreNotNull<T>(IEnumerable<T> items, string parameterName)
        {
            IsNotNull(items, parameterName);
            if (items.Any(item => item == null))
            {
                throw new ArgumentException(null, parameterName);
            }
        }
    }
}
