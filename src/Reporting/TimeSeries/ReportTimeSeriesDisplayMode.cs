namespace FendaVia.Em2s.Reporting.TimeSeries
{
    /// <summary>
    /// Represents the way a report time series is displayed; callers derive their own modes.
    /// </summary>
    public class ReportTimeSeriesDisplayMode
    {
    }
}
