namespace FendaVia.Em2s.Reporting.Sql
{
    /// <summary>
    /// Represents a Mail Report Publication Provider User table row.
    /// </summary>
    internal sealed class MailReportPublicationProviderUserDatabase : IMailReportPublicationProviderUserPersistence
    {
        /// <summary>
        /// Gets or sets the unique identifier.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the mail report publication provider id.
        /// </summary>
        public int MailReportPublicationProviderId { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="MailReportPublicationProviderDatabase"/> of this user.
        /// </summary>
        public MailReportPublicationProviderDatabase MailReportPublicationProvider { get; set; }

        /// <summary>
        /// Gets or sets the email.
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the recurring period JSON representation.
        /// </summary>
        public string RecurringPeriod { get; set; }

        /// <summary>
        /// Gets the <see cref="Reporting.RecurringPeriod"/> read from its JSON representation.
        /// </summary>
        RecurringPeriod IMailReportPublicationProviderUserPersistence.RecurringPeriod => RecurringPeriodSerializer.Deserialize(RecurringPeriod);
    }
}
