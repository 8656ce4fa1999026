using System.Globalization;

namespace FendaVia.Em2s
{
    /// <summary>
    /// Provides extension methods for strings.
    /// </summary>
    internal static class StringExtensions
    {
        /// <summary>
        /// Replaces the format items of the provided <paramref name="format"/> with the <paramref name="args"/> in the current culture.
        /// </summary>
        /// <param name="format"> The composite format string. </param>
        /// <param name="args"> The objects to format. </param>
        /// <returns> The formatted string. </returns>
        public static string FormatCurrentCulture(this string format, params object[] args)
        {
            return string.Format(CultureInfo.CurrentCulture, format, args);
        }

        /// <summary>
        /// Replaces the format items of the provided <paramref name="format"/> with the <paramref name="args"/> in the current UI culture.
        /// </summary>
        /// <param name="format"> The composite format string. </param>
        /// <param name="args"> The objects to format. </param>
        /// <returns> The formatted string. </returns>
        public static string FormatCurrentUICulture(this string format, params object[] args)
        {
            return string.Format(CultureInfo.CurrentUICulture, format, args);
        }
    }
}
