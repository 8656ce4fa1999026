namespace FendaVia.Em2s.Reporting
{
    /// <summary>
    /// The steps of an <see cref="HourRecurringPeriod"/>.
    /// </summary>
    public enum HourRecurringPeriodValue
    {
        /// <summary>Every hour.</summary>
        OneHour = 1,

        /// <summary>Every two hours.</summary>
        TwoHours = 2,

        /// <summary>Every six hours.</summary>
        SixHours = 6,

        /// <summary>Every twelve hours.</summary>
        TwelveHours = 12,
    }
}
