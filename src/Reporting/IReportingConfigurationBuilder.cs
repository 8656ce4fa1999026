namespace FendaVia.Em2s.Reporting
{
    /// <summary>
    /// Builds the host's reporting configuration.
    /// </summary>
    public interface IReportingConfigurationBuilder
    {
    }
}
