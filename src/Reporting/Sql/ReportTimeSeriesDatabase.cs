using System;

namespace FendaVia.Em2s.Reporting.Sql
{
    /// <summary>
    /// Represents a <see cref="IReportTimeSeriesPersistence"/> database representation.
    /// </summary>
    internal sealed class ReportTimeSeriesDatabase
    {
        /// <summary>
        /// Gets or sets the unique identifier.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the group identifier.
        /// </summary>
        public int GroupId { get; set; }

        /// <summary>
        /// Gets or sets the order.
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        /// Gets or sets the time series unique identifier.
        /// </summary>
        public Guid TimeSeriesId { get; set; }

        /// <summary>
        /// Gets or sets the display mode.
        /// </summary>
        public string DisplayMode { get; set; }

        /// <summary>
        /// Gets or sets the optional unit Id.
        /// </summary>
        public Guid? DisplayUnitId { get; set; }

        /// <summary>
        /// Gets or sets the report generator id.
        /// </summary>
        public int TimeSeriesReportGeneratorId { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="TimeSeriesReportGeneratorDatabase"/>> of this report time series.
        /// </summary>
        public TimeSeriesReportGeneratorDatabase TimeSeriesReportGenerator { get; set; }
    }
}
