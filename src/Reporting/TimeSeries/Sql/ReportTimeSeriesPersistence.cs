using System;
using FendaVia.Em2s.Reporting.Sql;

namespace FendaVia.Em2s.Reporting.TimeSeries.Sql
{
    /// <summary>
    /// Implements the <see cref="IReportTimeSeriesPersistence"/> interface interacting with persisted db entities.
    /// </summary>
    internal sealed class ReportTimeSeriesPersistence : IReportTimeSeriesPersistence
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReportTimeSeriesPersistence"/> class from the provided parameters.
        /// </summary>
        /// <param name="reportTimeSeries"> The database db entity. </param>
        /// <param name="displayMode"> The <see cref="ReportTimeSeriesDisplayMode"/> mode. </param>
        public ReportTimeSeriesPersistence(ReportTimeSeriesDatabase reportTimeSeries, ReportTimeSeriesDisplayMode displayMode)
        {
            // Argument validation
            ValidationHelper.IsNotNull(reportTimeSeries, nameof(reportTimeSeries));
            // The row's own Id must be valid even though it is not kept. Only TimeSeriesId is
            // stored below.
            ValidationHelper.IsValidId(reportTimeSeries.Id, nameof(reportTimeSeries.Id));
            // The display mode is passed in separately. The row's DisplayMode string is not read
            // here.
            ValidationHelper.IsNotNull(displayMode, nameof(displayMode));

            // Id is the time series id, not the row id. The group, order and generator columns are
            // not carried over.
            Id = reportTimeSeries.TimeSeriesId;
            DisplayMode = displayMode;
            // Stays null when the row has no display unit.
            DisplayUnitId = reportTimeSeries.DisplayUnitId;
        }

        /// <summary>
        /// Gets the <see cref="ReportTimeSeriesDisplayMode"/> mode.
        /// </summary>
        public ReportTimeSeriesDisplayMode DisplayMode { get; }

        /// <summary>
        /// Gets the Id.
        /// </summary>
        public Guid Id { get; }

        /// <summary>
        /// Gets the optional Display Unit Id.
        /// </summary>
        public Guid? DisplayUnitId { get; }
    }
}
