namespace FendaVia.Em2s
{
    /// <summary>
    /// Represents a string that can be localized.
    /// </summary>
    public sealed class LocalizableString
    {
        /// <summary>
        /// Gets the empty <see cref="LocalizableString"/>.
        /// </summary>
        public static LocalizableString Empty { get; } = new LocalizableString();
    }
}
