using System.Collections.ObjectModel;
using FendaVia.Em2s.Data.Sql;

namespace FendaVia.Em2s.Reporting.Sql
{
    /// <summary>
    /// Implements the <see cref="IMailReportPublicationProviderPersistence"/> interacting with persisted db entities.
    /// </summary>
    internal sealed class MailReportPublicationProviderPersistence : IMailReportPublicationProviderPersistence
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MailReportPublicationProviderPersistence"/> class from the provided parameters.
        /// </summary>
        /// <param name="defaultRecurringPeriod"> The <see cref="RecurringPeriod"/> that will be used to fill entries without recurring period in new reports. </param>
        public MailReportPublicationProviderPersistence(RecurringPeriod defaultRecurringPeriod)
        {
            // Argument validation
            ValidationHelper.IsNotNull(defaultRecurringPeriod, nameof(defaultRecurringPeriod));

            // The constructor has already rejected null, so DefaultRecurringPeriod is never null
            // on a constructed instance.
            DefaultRecurringPeriod = defaultRecurringPeriod;
            // Users starts empty and has no setter, so users are added to this same collection
            // after construction and the property never returns null.
            Users = new Collection<IMailReportPublicationProviderUserPersistence>();
        }

        /// <summary>
        /// Gets the <see cref="RecurringPeriod"/> that will be used to fill entries without recurring period in new reports.
        /// </summary>
        public RecurringPeriod DefaultRecurringPeriod { get; }

        /// <summary>
        /// Gets the unordered collection of users in this report publication provider.
        /// </summary>
        public Collection<IMailReportPublicationProviderUserPersistence> Users { get; }
    }
}
