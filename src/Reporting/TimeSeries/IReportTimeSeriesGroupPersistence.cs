using System.Collections.ObjectModel;

namespace FendaVia.Em2s.Reporting.TimeSeries
{
    /// <summary>
    /// Represents a persisted group of report time series.
    /// </summary>
    public interface IReportTimeSeriesGroupPersistence
    {
        /// <summary>
        /// Gets the read-only ordered collection of time series.
        /// </summary>
        ReadOnlyCollection<IReportTimeSeriesPersistence> TimeSeries { get; }
    }
}
