namespace FendaVia.Em2s.Reporting.TimeSeries
{
    /// <summary>
    /// The spreadsheet formats of a time series report.
    /// </summary>
    public enum SpreadsheetTimeSeriesReportFormat
    {
        /// <summary>No spreadsheet.</summary>
        NotApplicable = 0,

        /// <summary>An Office Open XML workbook.</summary>
        Xlsx,
    }
}
