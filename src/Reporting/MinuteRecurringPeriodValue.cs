namespace FendaVia.Em2s.Reporting
{
    /// <summary>
    /// The steps of a <see cref="MinuteRecurringPeriod"/>.
    /// </summary>
    public enum MinuteRecurringPeriodValue
    {
        /// <summary>Every minute.</summary>
        OneMinute = 1,

        /// <summary>Every five minutes.</summary>
        FiveMinutes = 5,

        /// <summary>Every fifteen minutes.</summary>
        FifteenMinutes = 15,

        /// <summary>Every thirty minutes.</summary>
        ThirtyMinutes = 30,
    }
}
