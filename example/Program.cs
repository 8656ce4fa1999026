/*
 * Runs one full cycle against a real database through the repository that the host's builder
 * registers. Main creates a report by saving it with a Guid.Empty id, then saves a child copy that
 * points to it. It finds reports by id and by parent, and saves a changed copy under the returned
 * id so that it is updated. It then deletes the child and the parent, and deletes again to show
 * the failure. Group and Users build the nested records, while Print and Period write out what
 * FindAsync returns.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using FendaVia.Em2s.Reporting;
using FendaVia.Em2s.Reporting.TimeSeries;

namespace ReportRepositoryExample
{
    /// <summary>
    /// Does the host's part and runs each job of the SQL report repository.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Runs the example on the database of the first argument's connection string, else on the stand-in's.
        /// </summary>
        /// <param name="args"> The optional connection string. </param>
        /// <returns> The task running the example. </returns>
        public static async Task Main(string[] args)
        {
            // Only the first argument is used; any further arguments are ignored.
            var repository = ReportingConfigurationBuilder.Repository(args.Length > 0 ? args[0] : ReportingConfigurationBuilder.StandInConnectionString);
            var none = CancellationToken.None;
            var (temperature, pressure, humidity) = (Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid());

            // Guid.Empty as the id makes SaveAsync create the report. The generator's first buffer
            // is the one after the period (one hour) and the second is the one before (one day).
            var report = new Report(
                Guid.Empty, "Plant weekly", "Temperatures and pressures", null, new DailyRecurringPeriod(TimeSpan.FromHours(6)),
                new Generator(
                    new TimeSeriesReportDataBuffer(TimeSpan.FromHours(1)),
                    new TimeSeriesReportDataBuffer(TimeSpan.FromDays(1)),
                    new[] { Group((temperature, "line", Guid.NewGuid()), (humidity, "bar", null)), Group((pressure, "line", Guid.NewGuid())) },
                    SpreadsheetTimeSeriesReportFormat.Xlsx,
                    new SpreadSheetTemplate(new byte[] { 0x50, 0x4B, 0x03, 0x04 })),
                new Provider(new DailyRecurringPeriod(TimeSpan.FromHours(7)), Users(("ops@example.org", "Operations"), ("chief@example.org", "Chief engineer"))));
            var id = await repository.SaveAsync(report, none);
            // The copy keeps Id as Guid.Empty, so a second report is created. Its ParentId links
            // it to the first, and its null provider makes Print skip the mail line.
            var childId = await repository.SaveAsync(report with { Name = "Plant weekly, pressures", ParentId = id, PublicationProvider = null }, none);
            Console.WriteLine($"Saved report {id} and its child {childId}.");

            Print("Found by id", await repository.FindAsync(ReportingConfigurationBuilder.Criteria(null, id), none));
            // With no ids the criteria match every report, narrowed here to those whose parent is
            // the first report.
            Print("Found by parent", await repository.FindAsync(ReportingConfigurationBuilder.Criteria(new ParentReportCriteria(id)), none));

            // Setting Id to the saved id makes SaveAsync update rather than create. The cast is
            // needed because `with` works only on a record type, and the property is typed as the
            // interface. Humidity is dropped from the groups.
            var changed = report with
            {
                Id = id,
                Name = "Plant weekly, revised",
                Generator = (Generator)report.Generator with { Groups = new[] { Group((temperature, "line", null)), Group((pressure, "area", null)) } },
                PublicationProvider = new Provider(new HourRecurringPeriod(HourRecurringPeriodValue.TwelveHours, TimeSpan.Zero), Users(("night@example.org", "Night shift"))),
            };
            await repository.SaveAsync(changed, none);
            Print("Found after the update", await repository.FindAsync(ReportingConfigurationBuilder.Criteria(null, id), none));

            await repository.DeleteAsync(childId, none);
            await repository.DeleteAsync(id, none);
            // Both ids go into one criteria, so the count covers whatever remains of either
            // report.
            Console.WriteLine($"Deleted both; found by their ids: {(await repository.FindAsync(ReportingConfigurationBuilder.Criteria(null, id, childId), none)).Count} report(s).");

            try
            {
                // Only InvalidOperationException is caught; any other exception ends Main.
                await repository.DeleteAsync(id, none);
            }
            catch (InvalidOperationException exception)
            {
                Console.WriteLine($"Deleting it again: {exception.Message}");
            }
        }

        private static IReportTimeSeriesGroupPersistence Group(params (Guid Id, string Chart, Guid? Unit)[] timeSeries)
        {
            // Each tuple becomes one TimeSeries in its given order. The cast lets ToList build a
            // list of the interface type that Group's collection needs.
            return new Group(timeSeries.Select(t => (IReportTimeSeriesPersistence)new TimeSeries(new ChartDisplayMode { Chart = t.Chart }, t.Id, t.Unit)).ToList().AsReadOnly());
        }

        private static Collection<IMailReportPublicationProviderUserPersistence> Users(params (string Email, string Name)[] users)
        {
            // Every user gets a daily period at 8:00, whatever the provider's default is.
            return new Collection<IMailReportPublicationProviderUserPersistence>(users.Select(u => (IMailReportPublicationProviderUserPersistence)new User(u.Email, u.Name, new DailyRecurringPeriod(TimeSpan.FromHours(8)))).ToList());
        }

        private static void Print(string title, IReadOnlyCollection<IReportPersistence> reports)
        {
            Console.WriteLine($"{title}: {reports.Count} report(s)");
            foreach (var report in reports)
            {
                var generator = report.Generator;
                Console.WriteLine($"  {report.Name} ({report.Description}), parent {report.ParentId?.ToString() ?? "none"}, {Period(report.Period)}");
                // A null template prints as 0 bytes instead of throwing.
                Console.WriteLine($"    buffers {generator.DataBufferBefore.TimeSpan} before, {generator.DataBufferAfter.TimeSpan} after; {generator.SpreadsheetDefaultOutputFormat} template of {generator.SpreadsheetTemplate?.Open().Length ?? 0} bytes");
                foreach (var group in generator.Groups)
                {
                    // Ids are cut to their first 8 characters. The cast assumes every display mode
                    // read back is a ChartDisplayMode; any other type throws InvalidCastException.
                    Console.WriteLine("    group: " + string.Join(", ", group.TimeSeries.Select(t => $"{t.Id.ToString()[..8]} {((ChartDisplayMode)t.DisplayMode).Chart} unit {t.DisplayUnitId?.ToString()[..8] ?? "none"}")));
                }

                if (report.PublicationProvider != null)
                {
                    Console.WriteLine($"    mail {Period(report.PublicationProvider.DefaultRecurringPeriod)} to " + string.Join(", ", report.PublicationProvider.Users.Select(u => $"{u.Name} <{u.Email}> {Period(u.RecurringPeriod)}")));
                }
            }
        }

        private static string Period(RecurringPeriod period)
        {
            // For example, DailyRecurringPeriod(6 h) gives "daily at 06:00:00" and
            // HourRecurringPeriod(TwelveHours, zero) gives "TwelveHours at +00:00:00". A null or
            // any other subclass falls to "no period".
            return period switch
            {
                DailyRecurringPeriod daily => $"daily at {daily.Offset}",
                HourRecurringPeriod hour => $"{hour.Value} at +{hour.Offset}",
                MinuteRecurringPeriod minute => $"{minute.Value} at +{minute.Offset} min",
                _ => "no period",
            };
        }
    }
}
