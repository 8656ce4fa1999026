using System.Collections.Generic;
using FendaVia.Em2s.Reporting.TimeSeries;

namespace FendaVia.Em2s.Reporting
{
    /// <summary>
    /// Represents a time series report generator's persisted details.
    /// </summary>
    public interface ITimeSeriesReportGeneratorPersistence
    {
        /// <summary>
        /// Gets the data buffer after the time series period.
        /// </summary>
        TimeSeriesReportDataBuffer DataBufferAfter { get; }

        /// <summary>
        /// Gets the data buffer before the time series period.
        /// </summary>
        TimeSeriesReportDataBuffer DataBufferBefore { get; }

        /// <summary>
        /// Gets the read-only collection of time series groups.
        /// </summary>
        IReadOnlyCollection<IReportTimeSeriesGroupPersistence> Groups { get; }

        /// <summary>
        /// Gets the <see cref="SpreadsheetTimeSeriesReportFormat"/> of the <see cref="SpreadsheetTemplate"/>.
        /// </summary>
        SpreadsheetTimeSeriesReportFormat SpreadsheetDefaultOutputFormat { get; }

        /// <summary>
        /// Gets the spreadsheet template.
        /// </summary>
        SpreadSheetTemplate SpreadsheetTemplate { get; }
    }
}
