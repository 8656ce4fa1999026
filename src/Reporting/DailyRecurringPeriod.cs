using System;

namespace FendaVia.Em2s.Reporting
{
    /// <summary>
    /// Represents a period recurring every day.
    /// </summary>
    public sealed class DailyRecurringPeriod : RecurringPeriod
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DailyRecurringPeriod"/> class recurring at midnight.
        /// </summary>
        /// <remarks> With two public constructors, JSON is read through the <c>RecurringPeriodContractResolver</c>. </remarks>
        public DailyRecurringPeriod()
            : this(TimeSpan.Zero)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DailyRecurringPeriod"/> class.
        /// </summary>
        /// <param name="offset"> The time of the day. </param>
        public DailyRecurringPeriod(TimeSpan offset)
        {
            Offset = offset;
        }

        /// <summary>
        /// Gets the time of the day.
        /// </summary>
        public TimeSpan Offset { get; }
    }
}
