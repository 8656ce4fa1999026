using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace FendaVia.Em2s.Reporting.TimeSeries.Sql
{
    /// <summary>
    /// Implements the <see cref="IReportTimeSeriesGroupPersistence"/> interacting with persisted db entities.
    /// </summary>
    internal sealed class ReportTimeSeriesGroupPersistence : IReportTimeSeriesGroupPersistence
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReportTimeSeriesGroupPersistence"/> class from the provided parameters.
        /// </summary>
        /// <param name="timeSeries"> The ordered collection of <see cref="IReportTimeSeriesPersistence"/>. </param>
        public ReportTimeSeriesGroupPersistence(IReadOnlyList<IReportTimeSeriesPersistence> timeSeries)
        {
            // Argument validation
            ValidationHelper.AllItemsAreNotNull(timeSeries, nameof(timeSeries));

            // Every item was checked for null above, so consumers can iterate TimeSeries without
            // null checks. The exposed type only allows reading.
            TimeSeries = timeSeries.ToReadOnlyCollection();
        }

        /// <summary>
        /// Gets the read-only collection of persisted time series.
        /// </summary>
        public ReadOnlyCollection<IReportTimeSeriesPersistence> TimeSeries { get; }
    }
}
