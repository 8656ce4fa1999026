using System;

namespace FendaVia.Em2s.Reporting.TimeSeries
{
    /// <summary>
    /// Represents the extra data read around a time series report's period.
    /// </summary>
    public sealed class TimeSeriesReportDataBuffer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TimeSeriesReportDataBuffer"/> class.
        /// </summary>
        /// <param name="timeSpan"> The length of the buffer. </param>
        public TimeSeriesReportDataBuffer(TimeSpan timeSpan)
        {
            TimeSpan = timeSpan;
        }

        /// <summary>
        /// Gets the length of the buffer.
        /// </summary>
        public TimeSpan TimeSpan { get; }
    }
}
