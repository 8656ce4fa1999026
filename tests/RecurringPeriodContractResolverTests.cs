/*
 * Checks that recurring periods written with one JSON contract resolver come back whole when read
 * with another. RoundTrip writes the period with ReportContractsResolver and type names embedded,
 * then reads it back as the base RecurringPeriod through RecurringPeriodContractResolver.Instance,
 * so the embedded type name alone decides which subclass comes back.
 */
using System;
using FendaVia.Em2s.Reporting;
using FendaVia.Em2s.Reporting.Sql;
using FendaVia.Em2s.Reporting.Sql.Serialization;
using Newtonsoft.Json;
using Xunit;

namespace SqlReportRepositoryTests
{
    public sealed class RecurringPeriodContractResolverTests
    {
        [Fact]
        public void ReadsBackTheMinuteHourAndDailyPeriodsThatReportContractsResolverWrote()
        {
            var minute = RoundTrip(new MinuteRecurringPeriod(MinuteRecurringPeriodValue.FifteenMinutes, 7));
            Assert.Equal((MinuteRecurringPeriodValue.FifteenMinutes, 7), (minute.Value, minute.Offset));

            var hour = RoundTrip(new HourRecurringPeriod(HourRecurringPeriodValue.SixHours, TimeSpan.FromMinutes(45)));
            Assert.Equal((HourRecurringPeriodValue.SixHours, TimeSpan.FromMinutes(45)), (hour.Value, hour.Offset));

            Assert.Equal(TimeSpan.FromHours(23.5), RoundTrip(new DailyRecurringPeriod(TimeSpan.FromHours(23.5))).Offset);
        }

        private static T RoundTrip<T>(T period)
            where T : RecurringPeriod
        {
            var json = JsonConvert.SerializeObject(period, new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.All, ContractResolver = new ReportContractsResolver() });
            // Assert.IsType<T> fails if the embedded type name led to another subclass; otherwise
            // it returns the result already typed as T so callers can read Value and Offset.
            return Assert.IsType<T>(JsonConvert.DeserializeObject<RecurringPeriod>(json, new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.All, ContractResolver = RecurringPeriodContractResolver.Instance }));
        }
    }
}
