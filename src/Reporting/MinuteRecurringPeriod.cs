namespace FendaVia.Em2s.Reporting
{
    /// <summary>
    /// Represents a period recurring every few minutes.
    /// </summary>
    public sealed class MinuteRecurringPeriod : RecurringPeriod
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MinuteRecurringPeriod"/> class recurring at the start of each step.
        /// </summary>
        /// <param name="value"> The step of the period. </param>
        /// <remarks> With two public constructors, JSON is read through the <c>RecurringPeriodContractResolver</c>. </remarks>
        public MinuteRecurringPeriod(MinuteRecurringPeriodValue value)
            : this(value, 0)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MinuteRecurringPeriod"/> class.
        /// </summary>
        /// <param name="value"> The step of the period. </param>
        /// <param name="offset"> The offset in minutes of each step. </param>
        public MinuteRecurringPeriod(MinuteRecurringPeriodValue value, int offset)
        {
            Value = value;
            Offset = offset;
        }

        /// <summary>
        /// Gets the step of the period.
        /// </summary>
        public MinuteRecurringPeriodValue Value { get; }

        /// <summary>
        /// Gets the offset in minutes of each step.
        /// </summary>
        public int Offset { get; }
    }
}
