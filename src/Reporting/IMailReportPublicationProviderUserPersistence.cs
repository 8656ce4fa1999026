namespace FendaVia.Em2s.Reporting
{
    /// <summary>
    /// Represents a mail report publication provider user's persisted details.
    /// </summary>
    public interface IMailReportPublicationProviderUserPersistence
    {
        /// <summary>
        /// Gets the email.
        /// </summary>
        string Email { get; }

        /// <summary>
        /// Gets the name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the <see cref="RecurringPeriod"/> the user receives the report at.
        /// </summary>
        RecurringPeriod RecurringPeriod { get; }
    }
}
