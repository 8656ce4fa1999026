using System;
using FendaVia.Em2s.Data;

namespace FendaVia.Em2s.Reporting
{
    /// <summary>
    /// Represents a report's persisted details.
    /// </summary>
    public interface IReportPersistence : IPersistence
    {
        /// <summary>
        /// Gets the name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the description.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Gets the parent id if exists.
        /// </summary>
        Guid? ParentId { get; }

        /// <summary>
        /// Gets the recurring period.
        /// </summary>
        RecurringPeriod Period { get; }

        /// <summary>
        /// Gets the report time series generator.
        /// </summary>
        ITimeSeriesReportGeneratorPersistence Generator { get; }

        /// <summary>
        /// Gets the optional publication provider.
        /// </summary>
        IMailReportPublicationProviderPersistence PublicationProvider { get; }
    }
}
