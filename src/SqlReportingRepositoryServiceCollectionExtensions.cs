using System;
using Microsoft.Extensions.Options;
using FendaVia.Em2s.Reporting;
using FendaVia.Em2s.Reporting.Sql;

namespace FendaVia.Em2s
{
    /// <summary>
    /// Service collection extensions to add an SQL report repository to the configuration.
    /// </summary>
    public static class SqlReportingRepositoryServiceCollectionExtensions
    {
        /// <summary>
        /// Register an SQL report repository.
        /// </summary>
        /// <param name="builder"> The configuration builder to extend. </param>
        /// <param name="options"> Options to configure the repository. </param>
        /// <returns> The reporting configuration builder. </returns>
        public static IReportingConfigurationBuilder UseSqlRepository(
            this IReportingConfigurationBuilder builder,
            Action<SqlReportRepositoryOptions> options)
        {
            // Argument validation
            ValidationHelper.IsNotNull(builder, nameof(builder));
            // Both arguments are checked before either registration, so a null argument leaves the
            // builder unchanged.
            ValidationHelper.IsNotNull(options, nameof(options));

            // Service registration
            ((IServiceRegistration)builder).RegisterService(typeof(IReportRepository), typeof(SqlReportRepository));
            ((IServiceRegistration)builder).RegisterService(typeof(IOptions<SqlReportRepositoryOptions>), DelegateConfigurableOptions.From(options));
            // The same builder is returned, so further configuration calls can be chained.
            return builder;
        }
    }
}
