namespace FendaVia.Em2s.Reporting
{
    /// <summary>
    /// Represents the period at which a report recurs.
    /// </summary>
    public abstract class RecurringPeriod
    {
    }
}
