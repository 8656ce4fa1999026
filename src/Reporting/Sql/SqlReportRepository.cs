/*
 * Stores and reads report definitions in SQL Server through a ReportDatabaseContext that is opened
 * and disposed inside each call. The connection string is checked and the database version
 * verified once, at construction. FindAsync filters report rows, then loads each report's
 * generator, time series and mail provider with separate queries and rebuilds persistence objects
 * from them. SaveAsync either updates the row matching a non-empty Id, rebuilding its time series
 * and mail users, or inserts a new graph under a freshly generated Id; both paths end with one
 * SaveChanges. Time series display modes are stored as JSON carrying type names, and recurring
 * periods go through RecurringPeriodSerializer.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;
using FendaVia.Em2s.Reporting.Sql.Serialization;
using FendaVia.Em2s.Reporting.TimeSeries;
using FendaVia.Em2s.Reporting.TimeSeries.Sql;

namespace FendaVia.Em2s.Reporting.Sql
{
    using FendaVia.Em2s.Data;

    /// <summary>Saves report details in a SQL Server database.</summary>
    public sealed class SqlReportRepository : IReportRepository
    {
        /// <summary>Initializes a new instance of the <see cref="SqlReportRepository" /> class.</summary>
        /// <exception cref="ArgumentNullException">The <paramref name="options" /> is <see langword="null" />.</exception>
        public SqlReportRepository(IOptions<SqlReportRepositoryOptions> options)
        {
            // Only the options wrapper is kept; every method reads the connection string from it
            // when it opens its own context.
            this.options = options;
            // An empty or whitespace-only connection string is rejected before any database
            // access.
            if (string.IsNullOrWhiteSpace(this.options.Value.ConnectionString))
            {
                throw new InvalidOperationException(ReportingSqlResources.NoConnectionString.FormatCurrentCulture(typeof(SqlReportRepository).Name));
            }

            // This check runs once per instance, before any method can be called, with the
            // SqlClient factory and the same connection string.
            SqlReportRepositoryDatabase.CheckRequiredDatabaseVersion(SqlClientFactory.Instance, options.Value.ConnectionString, this);
        }

        /// <summary>Removes a report's details from the repository.</summary>
        /// <param name="id">The report's ID.</param>
        /// <param name="cancellationToken">The <see cref="CancellationToken" />.</param>
        /// <exception cref="InvalidOperationException">The report isn't in the repository.</exception>
        /// <exception cref="ArgumentOutOfRangeException">The <paramref name="id" /> is <see cref="Guid.Empty" />.</exception>
        /// <remarks>After deleting the report's details, the report shouldn't be able to generate any report.</remarks>
        public async Task DeleteAsync(Guid id, CancellationToken cancellationToken)
        {
            ValidationHelper.IsValidId(id, nameof(id));

            // A new context per call means no tracked entities are shared between calls; it is
            // disposed when the call ends.
            using (var db = new ReportDatabaseContext(options.Value.ConnectionString))
            {
                // The generator and mail provider are included so they are tracked and can be
                // removed together with the report. SingleOrDefaultAsync throws if more than one
                // row has this id.
                var report = await db
                    .Reports
                    .Include(r => r.TimeSeriesReportGenerator)
                    .Include(r => r.MailReportPublicationProvider)
                    .SingleOrDefaultAsync(r => r.Id == id, cancellationToken)
                    .ConfigureAwait(false)
                ;

                // An unknown id fails here instead of completing silently.
                if (report == null)
                {
                    throw new InvalidOperationException(ReportingSqlResources.ItemNotFound.FormatCurrentCulture(id, typeof(SqlReportRepository).Name));
                }

                // Each dependent is removed only if present. These removals and the report's own
                // removal are all written by the single SaveChanges below, which EF Core runs in
                // one transaction.
                if (report.TimeSeriesReportGenerator != null)
                {
                    db.Remove(report.TimeSeriesReportGenerator);
                }

                if (report.MailReportPublicationProvider != null)
                {
                    db.Remove(report.MailReportPublicationProvider);
                }

                db.Remove(report);
                await db
                    .SaveChangesAsync(cancellationToken)
                    .ConfigureAwait(false)
                ;
            }
        }

        /// <inheritdoc cref="IReportRepository.FindAsync" />
        public async Task<IReadOnlyCollection<IReportPersistence>> FindAsync(RepositoryReportCriteria criteria, CancellationToken cancellationToken)
        {
            // A null criteria is rejected before any context is opened.
            ValidationHelper.IsNotNull(criteria, nameof(criteria));

            using (var db = new ReportDatabaseContext(options.Value.ConnectionString))
            {
                var query = db
                    .Reports
                    .AsQueryable()
                ;

                // An empty Ids collection applies no id filter. When both filters are present they
                // are combined, so Ids {A, B} with a parent criterion returns only those of A and
                // B that sit under that parent.
                if (criteria.Ids.Count > 0)
                {
                    query = query.Where(r => criteria.Ids.Contains(r.Id));
                }

                if (criteria.ParentReportCriteria != null)
                {
                    query = query.Where(r => criteria.ParentReportCriteria.ParentId == r.ParentId);
                }

                // The rows are materialized before the loop, so the loop's further queries on the
                // same context run after this one has completed.
                var reportsInDatabase = await query
                    .ToListAsync(cancellationToken)
                    .ConfigureAwait(false)
                ;
                var reports = new Collection<IReportPersistence>();
                foreach (var report in reportsInDatabase)
                {
                    var groups = new List<ReportTimeSeriesGroupPersistence>();

                    // There is one lookup per report by primary key. FindAsync returns an already
                    // tracked entity without querying when there is one.
                    var generatorDb = await db
                        .TimeSeriesReportGenerators
                        .FindAsync(new object[] { report.TimeSeriesReportGeneratorId }, cancellationToken)
                    ;

                    // A report whose generator isn't found is left out of the result altogether,
                    // since everything below, including the Add, sits inside this branch.
                    if (generatorDb != null)
                    {
                        await db
                            .Entry(generatorDb)
                            .Collection(g => g.TimeSeries)
                            .LoadAsync(cancellationToken)
                        ;

                        // Sorting by GroupId before GroupBy fixes the group order, because GroupBy
                        // keeps the order of first appearance; rows are then ordered by Order
                        // inside each group. Rows with (GroupId, Order) of (1,0), (0,1) and (0,0)
                        // give [[0/0, 0/1], [1/0]], matching the indexes SaveAsync writes.
                        foreach (var group in generatorDb.TimeSeries.OrderBy(t => t.GroupId).GroupBy(t => t.GroupId))
                        {
                            var list = new List<IReportTimeSeriesPersistence>();
                            foreach (var timeSeries in group.OrderBy(o => o.Order))
                            {
                                // The stored JSON carries type names, so the concrete display-mode
                                // type is restored.
                                list.Add(new ReportTimeSeriesPersistence(timeSeries, Deserialize<ReportTimeSeriesDisplayMode>(timeSeries.DisplayMode)));
                            }

                            groups.Add(new ReportTimeSeriesGroupPersistence(list));
                        }

                        // The output format is cast back from its stored int, and the buffers are
                        // rebuilt from whole seconds.
                        var generator = new TimeSeriesReportGeneratorPersistence(
                            (SpreadsheetTimeSeriesReportFormat)generatorDb.SpreadsheetDefaultOutputFormat,
                            generatorDb.SpreadsheetTemplate,
                            groups
                        )
                        {
                            DataBufferAfter = new TimeSeriesReportDataBuffer(TimeSpan.FromSeconds(generatorDb.DataBufferAfter)),
                            DataBufferBefore = new TimeSeriesReportDataBuffer(TimeSpan.FromSeconds(generatorDb.DataBufferBefore)),
                        };

                        var publicationProviderDb = await db
                            .MailReportPublicationProvider
                            .FindAsync(new object[] { report.MailReportPublicationProviderId }, cancellationToken)
                        ;
                        // Stays null when the report has no mail provider row.
                        MailReportPublicationProviderPersistence publicationProvider = null;
                        if (publicationProviderDb != null)
                        {
                            publicationProvider = new MailReportPublicationProviderPersistence(
                                RecurringPeriodSerializer.Deserialize(report.MailReportPublicationProvider.DefaultRecurringPeriod)
                            );

                            // Users are loaded explicitly and then copied into the persistence
                            // object's own collection.
                            await db
                                .Entry(publicationProviderDb)
                                .Collection(p => p.Users)
                                .LoadAsync(cancellationToken)
                            ;

                            foreach (var user in publicationProviderDb.Users)
                            {
                                publicationProvider.Users.Add(user);
                            }
                        }

                        // A missing stored period stays null instead of going through the
                        // serializer.
                        var period = report.RecurringPeriod == null
                            ? null
                            : RecurringPeriodSerializer.Deserialize(report.RecurringPeriod);

                        reports.Add(new ReportPersistence(
                            description: report.Description, generator: generator, id: report.Id, name: report.Name, parentId: report.ParentId, period: period, publicationProvider: publicationProvider
                        ));
                    }
                }

                // Reports come back in the order the database returned them; no ordering is
                // applied.
                return reports;
            }
        }

        /// <param name="report">The report's details.</param>
        /// <exception cref="ReportNotFoundException">Updating, but the <paramref name="report" />'s <see cref="IPersistence.Id" /> doesn't belong to any persisted report's details.</exception>
        /// <inheritdoc cref="IReportRepository.SaveAsync" />
        public async Task<Guid> SaveAsync(IReportPersistence report, CancellationToken cancellationToken)
        {
            ValidationHelper.IsNotNull(report, nameof(report));

            using (var db = new ReportDatabaseContext(options.Value.ConnectionString))
            {
                // For an update the caller's id is returned; the insert branch replaces it with
                // the generated one.
                var id = report.Id;
                ReportDatabase itemInDatabase;
                // A non-empty Id means an update of an existing row, and Guid.Empty means an
                // insert.
                if (report.Id != Guid.Empty)
                {
                    // The mail provider and its users are included so they can be edited, replaced
                    // or removed in place.
                    itemInDatabase = await db
                        .Reports
                        .Include(r => r.MailReportPublicationProvider)
                        .ThenInclude(provider => provider.Users)
                        .SingleOrDefaultAsync(r => r.Id == report.Id, cancellationToken)
                        .ConfigureAwait(false)
                    ;
                    if (itemInDatabase == null)
                    {
                        throw new ReportNotFoundException(ReportingSqlResources.ReportNotFound.FormatCurrentUICulture(report.Id));
                    }

                    itemInDatabase.Name = report.Name;
                    itemInDatabase.Description = report.Description;
                    itemInDatabase.ParentId = report.ParentId;
                    // A null period clears the stored one instead of keeping the old value.
                    if (report.Period != null)
                    {
                        itemInDatabase.RecurringPeriod = RecurringPeriodSerializer.Serialize(report.Period);
                    }
                    else
                    {
                        itemInDatabase.RecurringPeriod = null;
                    }

                    if (report.PublicationProvider != null)
                    {
                        // A provider row is created only if the report didn't have one yet.
                        if (itemInDatabase.MailReportPublicationProvider == null)
                        {
                            itemInDatabase.MailReportPublicationProvider = new MailReportPublicationProviderDatabase();
                        }

                        itemInDatabase.MailReportPublicationProvider.DefaultRecurringPeriod = RecurringPeriodSerializer.Serialize(report.PublicationProvider.DefaultRecurringPeriod);
                        // The user list is rebuilt from the report, so the stored users end up
                        // matching report.PublicationProvider.Users, each with its own serialized
                        // period.
                        itemInDatabase.MailReportPublicationProvider.Users.Clear();
                        itemInDatabase.MailReportPublicationProvider.Users.AddRange(
                            report.PublicationProvider.Users.Select(u => new MailReportPublicationProviderUserDatabase
                            {
                                Email = u.Email,
                                Name = u.Name,
                                RecurringPeriod = RecurringPeriodSerializer.Serialize(u.RecurringPeriod),
                            })
                        );
                    }
                    else if (itemInDatabase.MailReportPublicationProvider != null)
                    {
                        // When the report no longer has a provider, the existing provider row is
                        // deleted and the reference is cleared.
                        db.Remove(itemInDatabase.MailReportPublicationProvider);
                        itemInDatabase.MailReportPublicationProvider = null;
                    }

                    // The generator and its time series are loaded synchronously here. The
                    // following steps dereference the generator, so an existing report is expected
                    // to have one.
                    db.Entry(itemInDatabase).Reference(r => r.TimeSeriesReportGenerator).Load();
                    db.Entry(itemInDatabase.TimeSeriesReportGenerator).Collection(r => r.TimeSeries).Load();

                    // Buffers are stored as whole seconds; the int cast truncates, so 90.7 seconds
                    // is stored as 90.
                    itemInDatabase.TimeSeriesReportGenerator.DataBufferAfter = (int)report.Generator.DataBufferAfter.TimeSpan.TotalSeconds;
                    itemInDatabase.TimeSeriesReportGenerator.DataBufferBefore = (int)report.Generator.DataBufferBefore.TimeSpan.TotalSeconds;
                    itemInDatabase.TimeSeriesReportGenerator.SpreadsheetDefaultOutputFormat = (int)report.Generator.SpreadsheetDefaultOutputFormat;
                    // The template stream is copied whole into a byte array; with no template, the
                    // stored bytes are cleared.
                    if (report.Generator.SpreadsheetTemplate != null)
                    {
                        using (var content = report.Generator.SpreadsheetTemplate.Open())
                        using (var ms = new MemoryStream())
                        {
                            await content.CopyToAsync(ms).ConfigureAwait(false);
                            itemInDatabase.TimeSeriesReportGenerator.SpreadsheetTemplate = ms.ToArray();
                        }
                    }
                    else
                    {
                        itemInDatabase.TimeSeriesReportGenerator.SpreadsheetTemplate = null;
                    }

                    // All existing time series rows are removed and then rebuilt. GroupId is the
                    // group's position and Order is the position within that group, so groups [[a,
                    // b], [c]] give a(0,0), b(0,1) and c(1,0).
                    db.RemoveRange(itemInDatabase.TimeSeriesReportGenerator.TimeSeries);
                    var groupIndex = 0;
                    foreach (var group in report.Generator.Groups)
                    {
                        var timeSeriesIndex = 0;
                        foreach (var timeSeries in group.TimeSeries)
                        {
                            var timeSeriesInDatabase = new ReportTimeSeriesDatabase
                            {
                                GroupId = groupIndex,
                                TimeSeriesId = timeSeries.Id,
                                DisplayMode = Serialize(timeSeries.DisplayMode),
                                Order = timeSeriesIndex++,
                                DisplayUnitId = timeSeries.DisplayUnitId
                            };
                            itemInDatabase.TimeSeriesReportGenerator.TimeSeries.Add(timeSeriesInDatabase);
                        }

                        groupIndex++;
                    }

                    // Update is applied to the tracked graph; nothing is written until the
                    // SaveChanges shared by both branches.
                    db.Update(itemInDatabase);
                }
                else
                {
                    // The id is generated here because this branch only runs when report.Id is
                    // Guid.Empty.
                    itemInDatabase = new ReportDatabase
                    {
                        Id = Guid.NewGuid(),
                        Name = report.Name,
                        Description = report.Description,
                        ParentId = report.ParentId,
                        TimeSeriesReportGenerator = new TimeSeriesReportGeneratorDatabase
                        {
                            DataBufferAfter = (int)report.Generator.DataBufferAfter.TimeSpan.TotalSeconds,
                            DataBufferBefore = (int)report.Generator.DataBufferBefore.TimeSpan.TotalSeconds,
                            SpreadsheetDefaultOutputFormat = (int)report.Generator.SpreadsheetDefaultOutputFormat,
                        }
                    };
                    // Time series get the same group and order indexes as in the update branch,
                    // which FindAsync relies on to rebuild the groups.
                    var groupIndex = 0;
                    foreach (var group in report.Generator.Groups)
                    {
                        var timeSeriesIndex = 0;
                        foreach (var timeSeries in group.TimeSeries)
                        {
                            var timeSeriesInDatabase = new ReportTimeSeriesDatabase
                            {
                                GroupId = groupIndex,
                                TimeSeriesId = timeSeries.Id,
                                DisplayMode = Serialize(timeSeries.DisplayMode),
                                Order = timeSeriesIndex++,
                                DisplayUnitId = timeSeries.DisplayUnitId
                            };
                            itemInDatabase.TimeSeriesReportGenerator.TimeSeries.Add(timeSeriesInDatabase);
                        }

                        groupIndex++;
                    }

                    if (report.Period != null)
                    {
                        itemInDatabase.RecurringPeriod = RecurringPeriodSerializer.Serialize(report.Period);
                    }
                    else
                    {
                        itemInDatabase.RecurringPeriod = null;
                    }

                    // Unlike the update branch, nothing needs removing here; without a provider,
                    // no provider row is created.
                    if (report.PublicationProvider != null)
                    {
                        itemInDatabase.MailReportPublicationProvider = new MailReportPublicationProviderDatabase
                        {
                            DefaultRecurringPeriod = RecurringPeriodSerializer.Serialize(report.PublicationProvider.DefaultRecurringPeriod),
                        };
                        itemInDatabase.MailReportPublicationProvider.Users.AddRange(
                            report.PublicationProvider.Users.Select(u => new MailReportPublicationProviderUserDatabase
                            {
                                Email = u.Email,
                                Name = u.Name,
                                RecurringPeriod = RecurringPeriodSerializer.Serialize(u.RecurringPeriod),
                            })
                        );
                    }

                    // With no template, the column is simply left unset.
                    if (report.Generator.SpreadsheetTemplate != null)
                    {
                        using (var content = report.Generator.SpreadsheetTemplate.Open())
                        using (var ms = new MemoryStream())
                        {
                            await content.CopyToAsync(ms).ConfigureAwait(false);
                            itemInDatabase.TimeSeriesReportGenerator.SpreadsheetTemplate = ms.ToArray();
                        }
                    }

                    // AddAsync marks the new report and everything reachable from it (generator,
                    // time series, provider and users) as added.
                    await db
                        .AddAsync(itemInDatabase, cancellationToken)
                        .ConfigureAwait(false)
                    ;
                    id = itemInDatabase.Id;
                }

                // Both branches are written by this one call, which EF Core runs in a single
                // transaction.
                await db
                    .SaveChangesAsync(cancellationToken)
                    .ConfigureAwait(false)
                ;

                return id;
            }
        }

        /// <summary>
        /// TypeNameHandling.All writes type names into the JSON so that Deserialize can recreate
        /// the concrete type. Writing uses a new ReportContractsResolver each time, while reading
        /// uses the shared RecurringPeriodContractResolver.
        /// </summary>
        private static string Serialize<TValue>(TValue value)
        {
            return JsonConvert.SerializeObject(
                value,
                new JsonSerializerSettings
                {
                    TypeNameHandling = TypeNameHandling.All,
                    ContractResolver = new ReportContractsResolver()
                }
            );
        }

        /// <summary>
        /// Reads JSON written with type names. The shared resolver makes the recurring-period types
        /// and LocalizableString come from their set creators.
        /// </summary>
        private static TValue Deserialize<TValue>(string value)
        {
            return JsonConvert.DeserializeObject<TValue>(
                value,
                new JsonSerializerSettings
                {
                    TypeNameHandling = TypeNameHandling.All,
                    ContractResolver = RecurringPeriodContractResolver.Instance
                }
            );
        }

        /// <summary>
        /// Set once in the constructor and read by every method to open its context.
        /// </summary>
        private readonly IOptions<SqlReportRepositoryOptions> options;
    }
}
