using System.Collections.ObjectModel;

namespace FendaVia.Em2s.Reporting
{
    /// <summary>
    /// Represents a mail report publication provider's persisted details.
    /// </summary>
    public interface IMailReportPublicationProviderPersistence
    {
        /// <summary>
        /// Gets the <see cref="RecurringPeriod"/> that will be used to fill entries without recurring period in new reports.
        /// </summary>
        RecurringPeriod DefaultRecurringPeriod { get; }

        /// <summary>
        /// Gets the unordered collection of users in this report publication provider.
        /// </summary>
        Collection<IMailReportPublicationProviderUserPersistence> Users { get; }
    }
}
