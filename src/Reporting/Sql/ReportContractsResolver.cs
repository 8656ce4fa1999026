using Newtonsoft.Json.Serialization;

namespace FendaVia.Em2s.Reporting.Sql
{
    /// <summary>
    /// Resolves the contracts of the report values written to JSON columns, read back by the <see cref="Serialization.RecurringPeriodContractResolver"/>.
    /// </summary>
    public sealed class ReportContractsResolver : DefaultContractResolver
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReportContractsResolver"/> class.
        /// </summary>
        public ReportContractsResolver()
        {
        }
    }
}
