using System;
using Microsoft.Extensions.Options;

namespace FendaVia.Em2s
{
    /// <summary>
    /// Provides options configured by a delegate.
    /// </summary>
    public static class DelegateConfigurableOptions
    {
        /// <summary>
        /// Creates new options configured by the provided <paramref name="configure"/> delegate.
        /// </summary>
        /// <typeparam name="TOptions"> The type of the options. </typeparam>
        /// <param name="configure"> The delegate configuring the options. </param>
        /// <returns> The configured options. </returns>
        public static IOptions<TOptions> From<TOptions>(Action<TOptions> configure)
            where TOptions : class, new()
        {
            var value = new TOptions();
            configure(value);
            return Options.Create(value);
        }
    }
}
