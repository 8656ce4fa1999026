using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using FendaVia.Em2s;
using FendaVia.Em2s.Reporting;
using FendaVia.Em2s.Reporting.TimeSeries;
using Microsoft.Extensions.DependencyInjection;

namespace ReportRepositoryExample
{
    /// <summary>
    /// The host's part: a reporting configuration builder registering services over Microsoft.Extensions.DependencyInjection.
    /// </summary>
    public sealed class ReportingConfigurationBuilder : IReportingConfigurationBuilder, IServiceRegistration
    {
        /// <summary>
        /// The connection string that stubs/SqlServer/start prints.
        /// </summary>
        public const string StandInConnectionString = "Host=127.0.0.1;Port=5432;Database=reports;Username=reports;Password=reports";

        /// <summary>
        /// Gets the registered services.
        /// </summary>
        public ServiceCollection Services { get; } = new ServiceCollection();

        /// <summary>
        /// Registers the SQL report repository on the provided <paramref name="connectionString"/> and resolves it.
        /// </summary>
        /// <param name="connectionString"> The connection string to the database. </param>
        /// <returns> The report repository. </returns>
        public static IReportRepository Repository(string connectionString)
        {
            var builder = new ReportingConfigurationBuilder();
            builder.UseSqlRepository(o => o.ConnectionString = connectionString);
            return builder.Services.BuildServiceProvider().GetRequiredService<IReportRepository>();
        }

        /// <summary>
        /// Gives the criteria of the reports of the provided <paramref name="ids"/> (all when none) and <paramref name="parent"/>.
        /// </summary>
        /// <param name="parent"> The optional parent criteria. </param>
        /// <param name="ids"> The report ids. </param>
        /// <returns> The criteria. </returns>
        public static RepositoryReportCriteria Criteria(ParentReportCriteria parent, params Guid[] ids)
        {
            var criteria = new RepositoryReportCriteria { ParentReportCriteria = parent };
            foreach (var id in ids)
            {
                criteria.Ids.Add(id);
            }

            return criteria;
        }

        /// <inheritdoc />
        public void RegisterService(Type serviceType, Type implementationType) => Services.AddSingleton(serviceType, implementationType);

        /// <inheritdoc />
        public void RegisterService(Type serviceType, object instance) => Services.AddSingleton(serviceType, instance);
    }

    /// <summary>A report's details, as the host gives them.</summary>
    public sealed record Report(Guid Id, string Name, string Description, Guid? ParentId, RecurringPeriod Period, ITimeSeriesReportGeneratorPersistence Generator, IMailReportPublicationProviderPersistence PublicationProvider) : IReportPersistence;

    /// <summary>A time series report generator's details.</summary>
    public sealed record Generator(TimeSeriesReportDataBuffer DataBufferAfter, TimeSeriesReportDataBuffer DataBufferBefore, IReadOnlyCollection<IReportTimeSeriesGroupPersistence> Groups, SpreadsheetTimeSeriesReportFormat SpreadsheetDefaultOutputFormat, SpreadSheetTemplate SpreadsheetTemplate) : ITimeSeriesReportGeneratorPersistence;

    /// <summary>An ordered group of time series.</summary>
    public sealed record Group(ReadOnlyCollection<IReportTimeSeriesPersistence> TimeSeries) : IReportTimeSeriesGroupPersistence;

    /// <summary>A time series of a report.</summary>
    public sealed record TimeSeries(ReportTimeSeriesDisplayMode DisplayMode, Guid Id, Guid? DisplayUnitId) : IReportTimeSeriesPersistence;

    /// <summary>A mail publication provider.</summary>
    public sealed record Provider(RecurringPeriod DefaultRecurringPeriod, Collection<IMailReportPublicationProviderUserPersistence> Users) : IMailReportPublicationProviderPersistence;

    /// <summary>A mail publication provider's user.</summary>
    public sealed record User(string Email, string Name, RecurringPeriod RecurringPeriod) : IMailReportPublicationProviderUserPersistence;

    /// <summary>The host's own display mode: a chart of the time series.</summary>
    public sealed class ChartDisplayMode : ReportTimeSeriesDisplayMode
    {
        /// <summary>Gets or sets the kind of chart.</summary>
        public string Chart { get; set; }
    }
}
