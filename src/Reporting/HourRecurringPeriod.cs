using System;

namespace FendaVia.Em2s.Reporting
{
    /// <summary>
    /// Represents a period recurring every few hours.
    /// </summary>
    public sealed class HourRecurringPeriod : RecurringPeriod
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HourRecurringPeriod"/> class recurring at the start of each step.
        /// </summary>
        /// <param name="value"> The step of the period. </param>
        /// <remarks> With two public constructors, JSON is read through the <c>RecurringPeriodContractResolver</c>. </remarks>
        public HourRecurringPeriod(HourRecurringPeriodValue value)
            : this(value, TimeSpan.Zero)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HourRecurringPeriod"/> class.
        /// </summary>
        /// <param name="value"> The step of the period. </param>
        /// <param name="offset"> The offset of each step. </param>
        public HourRecurringPeriod(HourRecurringPeriodValue value, TimeSpan offset)
        {
            Value = value;
            Offset = offset;
        }

        /// <summary>
        /// Gets the step of the period.
        /// </summary>
        public HourRecurringPeriodValue Value { get; }

        /// <summary>
        /// Gets the offset of each step.
        /// </summary>
        public TimeSpan Offset { get; }
    }
}
