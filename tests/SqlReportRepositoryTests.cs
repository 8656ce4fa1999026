/*
 * Exercises the report repository against a real database: creating and updating reports, finding
 * them by ids and by parent, deleting them, and refusing a database whose stored version is too
 * low. Each test builds reports with NewReport, saves them through IReportRepository and reads
 * them back through Find. Groups and users are compared by flattening them to strings. Database
 * runs raw SQL for what the repository doesn't expose, such as counting rows left after a delete
 * or setting the version, and DatabaseVersionTests changes that shared version, so it sits in its
 * own non-parallel collection.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using FendaVia.Em2s.Reporting;
using FendaVia.Em2s.Reporting.Sql;
using FendaVia.Em2s.Reporting.TimeSeries;
using Microsoft.Data.SqlClient;
using ReportRepositoryExample;
using Xunit;

namespace SqlReportRepositoryTests
{
    /// <summary>
    /// The repository's jobs, reached as a host does, on the database that stubs/SqlServer/start creates.
    /// </summary>
    public sealed class SqlReportRepositoryTests
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so each test builds its own repository
        /// from the same connection string.
        /// </summary>
        private readonly IReportRepository repository = ReportingConfigurationBuilder.Repository(ReportingConfigurationBuilder.StandInConnectionString);

        [Fact]
        public void UseSqlRepositoryRegistersTheRepositoryAndRefusesAnEmptyConnectionString()
        {
            Assert.IsType<SqlReportRepository>(repository);
            Assert.Throws<InvalidOperationException>(() => ReportingConfigurationBuilder.Repository(" "));
        }

        [Fact]
        public async Task SaveCreatesAReportThatFindGivesBackWithAllItHolds()
        {
            var parentId = Guid.NewGuid();
            var report = NewReport("created", parentId, Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid());

            var id = await repository.SaveAsync(report, CancellationToken.None);
            var found = Assert.Single(await Find(id));

            Assert.Equal(("created", "description", parentId), (found.Name, found.Description, found.ParentId));
            Assert.Equal(TimeSpan.FromHours(6), Assert.IsType<DailyRecurringPeriod>(found.Period).Offset);
            Assert.Equal((TimeSpan.FromHours(2), TimeSpan.FromDays(1)), (found.Generator.DataBufferAfter.TimeSpan, found.Generator.DataBufferBefore.TimeSpan));
            Assert.Equal(SpreadsheetTimeSeriesReportFormat.Xlsx, found.Generator.SpreadsheetDefaultOutputFormat);
            Assert.Equal(new byte[] { 1, 2, 3 }, Read(found.Generator.SpreadsheetTemplate));
            AssertSameGroups(report.Generator, found.Generator);
            Assert.IsType<HourRecurringPeriod>(found.PublicationProvider.DefaultRecurringPeriod);
            AssertSameUsers(report.PublicationProvider, found.PublicationProvider);
        }

        [Fact]
        public async Task SaveUpdatesAReportAndRefusesAnUnknownOne()
        {
            var id = await repository.SaveAsync(NewReport("before", null, Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid()), CancellationToken.None);
            // The record copy keeps the saved id, so SaveAsync updates that report instead of
            // creating one, and clears its period to check that null is stored too.
            var changed = NewReport("after", Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid()) with { Id = id, Period = null };
            // The copy shares the users collection built by NewReport; removing the first user
            // checks that the update drops users no longer listed.
            changed.PublicationProvider.Users.RemoveAt(0);

            Assert.Equal(id, await repository.SaveAsync(changed, CancellationToken.None));
            var found = Assert.Single(await Find(id));
            Assert.Equal(("after", changed.ParentId, null), (found.Name, found.ParentId, found.Period));
            AssertSameGroups(changed.Generator, found.Generator);
            AssertSameUsers(changed.PublicationProvider, found.PublicationProvider);

            // The cast gives with a record type to copy. Saving a null provider and template, then
            // finding both null, shows that an update removes stored parts rather than keeping the
            // old ones.
            await repository.SaveAsync(changed with { PublicationProvider = null, Generator = (Generator)changed.Generator with { SpreadsheetTemplate = null } }, CancellationToken.None);
            found = Assert.Single(await Find(id));
            Assert.Null(found.PublicationProvider);
            Assert.Null(found.Generator.SpreadsheetTemplate);

            // A fresh random id matches no stored report, so the save throws instead of inserting.
            await Assert.ThrowsAsync<ReportNotFoundException>(() => repository.SaveAsync(changed with { Id = Guid.NewGuid() }, CancellationToken.None));
        }

        [Fact]
        public async Task FindSelectsReportsByIdsAndByParent()
        {
            var parent = await repository.SaveAsync(NewReport("parent", null, Guid.NewGuid()), CancellationToken.None);
            var first = await repository.SaveAsync(NewReport("first", parent, Guid.NewGuid()), CancellationToken.None);
            var second = await repository.SaveAsync(NewReport("second", parent, Guid.NewGuid()), CancellationToken.None);

            // Both sides are sorted because the order FindAsync returns isn't what is being
            // checked; with no ids, the parent criteria alone selects the two children.
            Assert.Equal(new[] { first, second }.OrderBy(i => i), (await Find(parent: new ParentReportCriteria(parent))).Select(r => r.Id).OrderBy(i => i));
            Assert.Equal("second", Assert.Single(await Find(second)).Name);
            // Ids and parent criteria combine: of parent and first, only parent has no parent, so
            // first is left out.
            Assert.Equal(parent, Assert.Single(await Find(parent: new ParentReportCriteria(null), parent, first)).Id);
        }

        [Fact]
        public async Task DeleteRemovesAReportWithItsTimeSeriesAndUsersAndRefusesUnknownIds()
        {
            var timeSeriesId = Guid.NewGuid();
            var report = NewReport("deleted", null, timeSeriesId);
            var id = await repository.SaveAsync(report, CancellationToken.None);

            await repository.DeleteAsync(id, CancellationToken.None);

            Assert.Empty(await Find(id));
            // COUNT(*) comes back boxed as a long, so the expected value must be 0L for the boxed
            // values to be equal.
            Assert.Equal(0L, Database.Scalar("SELECT COUNT(*) FROM \"ReportTimeSeries\" WHERE \"TimeSeriesId\" = @p", timeSeriesId));
            Assert.Equal(0L, Database.Scalar("SELECT COUNT(*) FROM \"MailReportPublicationProviderUser\" WHERE \"Email\" = @p", report.PublicationProvider.Users[0].Email));
            // A second delete of the same id throws InvalidOperationException, while Guid.Empty is
            // refused as out of range.
            await Assert.ThrowsAsync<InvalidOperationException>(() => repository.DeleteAsync(id, CancellationToken.None));
            await Assert.ThrowsAsync<ArgumentOutOfRangeException>(() => repository.DeleteAsync(Guid.Empty, CancellationToken.None));
        }

        private Task<System.Collections.Generic.IReadOnlyCollection<IReportPersistence>> Find(params Guid[] ids) => Find(null, ids);

        /// <summary>
        /// A null parent leaves the parent out of the criteria, so only the ids select.
        /// </summary>
        private Task<System.Collections.Generic.IReadOnlyCollection<IReportPersistence>> Find(ParentReportCriteria parent, params Guid[] ids) => repository.FindAsync(ReportingConfigurationBuilder.Criteria(parent, ids), CancellationToken.None);

        /// <summary>
        /// A new report: its time series in two groups (the first one alone), a mail provider with two users unique to it.
        /// </summary>
        private static Report NewReport(string name, Guid? parentId, params Guid[] timeSeries)
        {
            // Series i gets chart "chart" + i, and even positions get a new display unit id while
            // odd ones get null, so both cases are stored; for three ids: chart0 with a unit,
            // chart1 without, chart2 with one.
            var series = timeSeries.Select((t, i) => (IReportTimeSeriesPersistence)new TimeSeries(new ChartDisplayMode { Chart = "chart" + i }, t, i % 2 == 0 ? Guid.NewGuid() : null)).ToList();
            // The first series goes alone into the first group and the rest into the second; Where
            // drops the empty second group, so one id gives one group and none gives no groups.
            var groups = new[] { series.Take(1), series.Skip(1) }.Where(g => g.Any()).Select(g => (IReportTimeSeriesGroupPersistence)new Group(g.ToList().AsReadOnly())).ToList();
            var users = new Collection<IMailReportPublicationProviderUserPersistence>
            {
                new User(Guid.NewGuid() + "@example.org", "first", new MinuteRecurringPeriod(MinuteRecurringPeriodValue.FiveMinutes, 2)),
                new User(Guid.NewGuid() + "@example.org", "second", new DailyRecurringPeriod(TimeSpan.FromHours(8))),
            };
            // Guid.Empty as the id makes SaveAsync create the report and return its new id, which
            // the tests rely on.
            return new Report(
                Guid.Empty, name, "description", parentId, new DailyRecurringPeriod(TimeSpan.FromHours(6)),
                new Generator(new TimeSeriesReportDataBuffer(TimeSpan.FromHours(2)), new TimeSeriesReportDataBuffer(TimeSpan.FromDays(1)), groups, SpreadsheetTimeSeriesReportFormat.Xlsx, new SpreadSheetTemplate(new byte[] { 1, 2, 3 })),
                new Provider(new HourRecurringPeriod(HourRecurringPeriodValue.OneHour, TimeSpan.FromMinutes(15)), users));
        }

        private static void AssertSameGroups(ITimeSeriesReportGeneratorPersistence expected, ITimeSeriesReportGeneratorPersistence actual)
        {
            // Series become "id:chart:unit", joined by commas within a group and by "|" between
            // groups, so membership and order both count; two groups could read
            // "a:chart0:u|b:chart1:,c:chart2:v", with a null unit left empty.
            static object Shape(ITimeSeriesReportGeneratorPersistence generator) => string.Join("|", generator.Groups.Select(g => string.Join(",", g.TimeSeries.Select(t => $"{t.Id}:{((ChartDisplayMode)t.DisplayMode).Chart}:{t.DisplayUnitId}"))));
            Assert.Equal(Shape(expected), Shape(actual));
        }

        private static void AssertSameUsers(IMailReportPublicationProviderPersistence expected, IMailReportPublicationProviderPersistence actual)
        {
            // Users are sorted by name because their stored order isn't checked, and each
            // recurring period is compared only by its type name.
            static object Shape(IMailReportPublicationProviderPersistence provider) => string.Join("|", provider.Users.OrderBy(u => u.Name).Select(u => $"{u.Email}:{u.Name}:{u.RecurringPeriod.GetType().Name}"));
            Assert.Equal(Shape(expected), Shape(actual));
        }

        private static byte[] Read(SpreadSheetTemplate template)
        {
            using (var stream = new MemoryStream())
            {
                // Copying the template's stream into a MemoryStream gives an array that
                // Assert.Equal can compare with the saved bytes.
                template.Open().CopyTo(stream);
                return stream.ToArray();
            }
        }
    }

    /// <summary>
    /// The database version check; it changes the shared database's version, so it runs alone.
    /// </summary>
    [CollectionDefinition(nameof(DatabaseVersionTests), DisableParallelization = true)]
    [Collection(nameof(DatabaseVersionTests))]
    public sealed class DatabaseVersionTests
    {
        [Fact]
        public void TheRepositoryRefusesADatabaseBelowTheRequiredVersion()
        {
            // A stored version of 0 makes building a repository throw NotSupportedException; the
            // finally block sets 1 again even when the assertion fails, so tests sharing the
            // database keep working.
            Database.Scalar("UPDATE \"DatabaseVersion\" SET \"Version\" = @p", 0);
            try
            {
                Assert.Throws<NotSupportedException>(() => ReportingConfigurationBuilder.Repository(ReportingConfigurationBuilder.StandInConnectionString));
            }
            finally
            {
                Database.Scalar("UPDATE \"DatabaseVersion\" SET \"Version\" = @p", 1);
            }
        }
    }

    /// <summary>
    /// Direct access to the stand-in's database.
    /// </summary>
    internal static class Database
    {
        /// <summary>
        /// Runs one statement with a single parameter on a new connection and returns the first
        /// column of the first row; an UPDATE returns no rows, and callers ignore the result.
        /// </summary>
        public static object Scalar(string sql, object value)
        {
            using (var connection = SqlClientFactory.Instance.CreateConnection())
            {
                connection.ConnectionString = ReportingConfigurationBuilder.StandInConnectionString;
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    var parameter = command.CreateParameter();
                    // The name must match @p in the SQL text the callers pass.
                    parameter.ParameterName = "p";
                    parameter.Value = value;
                    command.Parameters.Add(parameter);
                    return command.ExecuteScalar();
                }
            }
        }
    }
}
