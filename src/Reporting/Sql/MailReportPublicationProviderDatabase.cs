using System.Collections.ObjectModel;

namespace FendaVia.Em2s.Reporting.Sql
{
    /// <summary>
    /// Represents a Mail Report Publication Provider table row.
    /// </summary>
    internal sealed class MailReportPublicationProviderDatabase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MailReportPublicationProviderDatabase"/> class.
        /// </summary>
        public MailReportPublicationProviderDatabase()
        {
            // The list is created here and has no setter, so Users is never null and a new row
            // starts with no users. Callers add and remove users in this same collection.
            Users = new Collection<MailReportPublicationProviderUserDatabase>();
        }

        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the default recurring period JSON representation.
        /// </summary>
        public string DefaultRecurringPeriod { get; set; }

        /// <summary>
        /// Gets the unordered collection of users in this report publication provider.
        /// </summary>
        public Collection<MailReportPublicationProviderUserDatabase> Users { get; }
    }
}
