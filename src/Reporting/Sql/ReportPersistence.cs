using System;

namespace FendaVia.Em2s.Reporting.Sql
{
    /// <summary>
    /// Implements the report interface interacting with persisted db entities.
    /// </summary>
    internal sealed class ReportPersistence : IReportPersistence
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReportPersistence"/> class from the provided parameters.
        /// </summary>
        public ReportPersistence(string description, ITimeSeriesReportGeneratorPersistence generator, Guid id, string name, Guid? parentId, RecurringPeriod period, IMailReportPublicationProviderPersistence publicationProvider)
        {
            // Argument validation
            ValidationHelper.IsNotNull(description, nameof(description));
            // Name must contain non-whitespace characters. Description only has to be non-null, so
            // an empty description is accepted.
            ValidationHelper.IsNotNullOrWhiteSpace(name, nameof(name));
            ValidationHelper.IsNotNull(generator, nameof(generator));

            Description = description;
            // Id is not checked, so Guid.Empty is accepted.
            Id = id;
            Name = name;
            ParentId = parentId;
            Generator = generator;
            // Period and PublicationProvider are stored without checks, so either one can be null.
            Period = period;
            PublicationProvider = publicationProvider;
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        public string Description { get; }

        /// <summary>
        /// Gets the report time series generator.
        /// </summary>
        public ITimeSeriesReportGeneratorPersistence Generator { get; }

        /// <summary>
        /// Gets the id.
        /// </summary>
        public Guid Id { get; }

        /// <summary>
        /// Gets the name.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Gets the parent id if exists.
        /// </summary>
        public Guid? ParentId { get; }

        /// <summary>
        /// Gets the recurring period.
        /// </summary>
        public RecurringPeriod Period { get; }

        /// <summary>
        /// Gets the optional publication provider.
        /// </summary>
        public IMailReportPublicationProviderPersistence PublicationProvider { get; }
    }
}
