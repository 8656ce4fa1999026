using System;
using FendaVia.Em2s.Reporting.TimeSeries;

namespace FendaVia.Em2s.Reporting
{
    /// <summary>
    /// Represents a report time series' persisted details.
    /// </summary>
    public interface IReportTimeSeriesPersistence
    {
        /// <summary>
        /// Gets the <see cref="ReportTimeSeriesDisplayMode"/> mode.
        /// </summary>
        ReportTimeSeriesDisplayMode DisplayMode { get; }

        /// <summary>
        /// Gets the time series Id.
        /// </summary>
        Guid Id { get; }

        /// <summary>
        /// Gets the optional Display Unit Id.
        /// </summary>
        Guid? DisplayUnitId { get; }
    }
}
