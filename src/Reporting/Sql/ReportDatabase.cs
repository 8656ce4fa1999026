using System;

namespace FendaVia.Em2s.Reporting.Sql
{
    /// <summary>
    /// Represents a Report table row.
    /// </summary>
    internal sealed class ReportDatabase
    {
        /// <summary>
        /// Gets or sets the report Guid.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the optional parent id.
        /// </summary>
        public Guid? ParentId { get; set; }

        /// <summary>
        /// Gets or sets the recurring period that determines when the report will be created.
        /// </summary>
        public string RecurringPeriod { get; set; }

        /// <summary>
        /// Gets or sets the report generator id.
        /// </summary>
        public int TimeSeriesReportGeneratorId { get; set; }

        /// <summary>
        /// Gets or sets the optional mail publication provider.
        /// </summary>
        public int? MailReportPublicationProviderId { get; set; }

        /// <summary>
        /// Gets or sets a the <see cref="TimeSeriesReportGeneratorDatabase"/> of this report.
        /// </summary>
        public TimeSeriesReportGeneratorDatabase TimeSeriesReportGenerator { get; set; }

        /// <summary>
        /// Gets or sets a the <see cref="MailReportPublicationProviderDatabase"/> of this report.
        /// </summary>
        public MailReportPublicationProviderDatabase MailReportPublicationProvider { get; set; }
    }
}
