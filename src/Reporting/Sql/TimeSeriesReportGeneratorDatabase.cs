using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace FendaVia.Em2s.Reporting.Sql
{
    /// <summary>
    /// Represents a <see cref="ITimeSeriesReportGeneratorPersistence"/> database representation.
    /// </summary>
    internal sealed class TimeSeriesReportGeneratorDatabase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TimeSeriesReportGeneratorDatabase"/> class.
        /// </summary>
        public TimeSeriesReportGeneratorDatabase()
        {
            // Starts with an empty collection, so TimeSeries is never null on a row built this
            // way.
            TimeSeries = new Collection<ReportTimeSeriesDatabase>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TimeSeriesReportGeneratorDatabase"/> class.
        /// </summary>
        /// <param name="timeSeries"> The collection of <see cref="ReportTimeSeriesDatabase"/>. </param>
        public TimeSeriesReportGeneratorDatabase(IList<ReportTimeSeriesDatabase> timeSeries)
        {
            // Collection<T>(IList<T>) wraps the given list instead of copying it. Later changes to
            // the caller's list show through TimeSeries, and the other way round. A null list
            // throws ArgumentNullException.
            TimeSeries = new Collection<ReportTimeSeriesDatabase>(timeSeries);
        }

        /// <summary>
        /// Gets or sets the unique identifier.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the extra buffer after the data timestamp in days.
        /// </summary>
        public int DataBufferAfter { get; set; }

        /// <summary>
        /// Gets or sets the extra buffer before the data timestamp in days.
        /// </summary>
        public int DataBufferBefore { get; set; }

        /// <summary>
        /// Gets or sets the template of the spreadsheet.
        /// </summary>
        public byte[] SpreadsheetTemplate { get; set; }

        /// <summary>
        /// Gets or sets the default spreadsheet output format.
        /// </summary>
        public int SpreadsheetDefaultOutputFormat { get; set; }

        /// <summary>
        /// Gets the unordered collection of time series in this report.
        /// </summary>
        public Collection<ReportTimeSeriesDatabase> TimeSeries { get; }
    }
}
