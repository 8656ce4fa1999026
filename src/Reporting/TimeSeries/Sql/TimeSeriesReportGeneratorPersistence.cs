using System.Collections.Generic;
using FendaVia.Em2s.Data.Sql;

namespace FendaVia.Em2s.Reporting.TimeSeries.Sql
{
    /// <summary>
    /// Implements the <see cref="ITimeSeriesReportGeneratorPersistence"/> interface interacting with persisted db entities.
    /// </summary>
    internal sealed class TimeSeriesReportGeneratorPersistence : ITimeSeriesReportGeneratorPersistence
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TimeSeriesReportGeneratorPersistence"/> class from the provided parameters.
        /// </summary>
        /// <param name="spreadsheetDefaultOutputFormat"> The spreadsheet format associate to this generator (can be <see cref="SpreadsheetTimeSeriesReportFormat.NotApplicable"/>). </param>
        /// <param name="spreadsheetTemplate"> The spreadsheet template (can be <see langword="null"/> if the <paramref name="spreadsheetDefaultOutputFormat"/> is <see cref="SpreadsheetTimeSeriesReportFormat.NotApplicable"/>). </param>
        /// <param name="groups"> The ordered collection of time series groups. </param>
        public TimeSeriesReportGeneratorPersistence(SpreadsheetTimeSeriesReportFormat spreadsheetDefaultOutputFormat, byte[] spreadsheetTemplate, IReadOnlyList<IReportTimeSeriesGroupPersistence> groups)
        {
            // Argument validation
            ValidationHelper.IsDefined(spreadsheetDefaultOutputFormat, nameof(spreadsheetDefaultOutputFormat));
            // Every group must be non-null. The template is not checked, so null is allowed with
            // any output format.
            ValidationHelper.AllItemsAreNotNull(groups, nameof(groups));

            SpreadsheetDefaultOutputFormat = spreadsheetDefaultOutputFormat;
            // A null template leaves SpreadsheetTemplate null, whatever
            // SpreadsheetDefaultOutputFormat is. Consumers must check for null before using it.
            if (spreadsheetTemplate != null)
            {
                SpreadsheetTemplate = new SpreadSheetTemplate(spreadsheetTemplate);
            }

            // DataBufferAfter and DataBufferBefore are not set by this constructor. They keep
            // their default values until assigned.
            Groups = groups.ToReadOnlyCollection();
        }

        /// <summary>
        /// Gets or sets the data buffer after the time series period.
        /// </summary>
        public TimeSeriesReportDataBuffer DataBufferAfter { get; set; }

        /// <summary>
        /// Gets or sets the data buffer before the time series period.
        /// </summary>
        public TimeSeriesReportDataBuffer DataBufferBefore { get; set; }

        /// <summary>
        /// Gets the read-only collection of time series groups.
        /// </summary>
        public IReadOnlyCollection<IReportTimeSeriesGroupPersistence> Groups { get; }

        /// <summary>
        /// Gets the <see cref="SpreadsheetTimeSeriesReportFormat"/> of the <see cref="SpreadsheetTemplate"/>.
        /// </summary>
        public SpreadsheetTimeSeriesReportFormat SpreadsheetDefaultOutputFormat { get; }

        /// <summary>
        /// Gets the spreadsheet template.
        /// </summary>
        public SpreadSheetTemplate SpreadsheetTemplate { get; }
    }
}
