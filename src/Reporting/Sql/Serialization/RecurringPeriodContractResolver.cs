/*
 * Tells Json.NET how to build three recurring-period types and LocalizableString during
 * deserialization by changing the contract it creates for each of them. Instances then come from a
 * chosen constructor or value instead of the default creator. Every other type keeps the base
 * contract unchanged.
 */
using System;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace FendaVia.Em2s.Reporting.Sql.Serialization
{
    /// <summary>
    /// Creates recurring periods and localizable strings through their constructors when deserializing.
    /// </summary>
    sealed public class RecurringPeriodContractResolver : DefaultContractResolver
    {
        /// <summary>
        /// One shared instance is used. DefaultContractResolver caches the contracts it builds, so
        /// reusing it avoids building them again on every call.
        /// </summary>
        static readonly RecurringPeriodContractResolver instance = new RecurringPeriodContractResolver();

        RecurringPeriodContractResolver() { }

        public static RecurringPeriodContractResolver Instance { get { return instance; } }

        protected override JsonObjectContract CreateObjectContract(Type objectType)
        {
            var contract = base.CreateObjectContract(objectType);

            if (objectType == typeof(MinuteRecurringPeriod))
            {
                // Creator parameters are matched to JSON properties by name and passed in the
                // order they are added, so args[0] is Value and args[1] is Offset. They carry no
                // type, which is why each argument is converted by hand in the creator.
                contract.CreatorParameters.Add(new JsonProperty { PropertyName = "Value", });
                contract.CreatorParameters.Add(new JsonProperty { PropertyName = "Offset", });
                contract.OverrideCreator = args =>
                    new MinuteRecurringPeriod(
                        (MinuteRecurringPeriodValue)Enum.ToObject(typeof(MinuteRecurringPeriodValue), args[0]),
                        Convert.ToInt32(args[1], CultureInfo.InvariantCulture)
                    );
            }
            else if (objectType == typeof(HourRecurringPeriod))
            {
                contract.CreatorParameters.Add(new JsonProperty { PropertyName = "Value", });
                contract.CreatorParameters.Add(new JsonProperty { PropertyName = "Offset", });
                // Offset is read as a string here and parsed as a TimeSpan in invariant culture,
                // so "01:30:00" gives one hour and thirty minutes.
                contract.OverrideCreator = args =>
                    new HourRecurringPeriod(
                        (HourRecurringPeriodValue)Enum.ToObject(typeof(HourRecurringPeriodValue), args[0]),
                        TimeSpan.Parse((string)args[1], CultureInfo.InvariantCulture)
                    );
            }
            else if (objectType == typeof(DailyRecurringPeriod))
            {
                contract.CreatorParameters.Add(new JsonProperty { PropertyName = "Offset", });
                contract.OverrideCreator = args =>
                    new DailyRecurringPeriod(
                        TimeSpan.Parse((string)args[0], CultureInfo.InvariantCulture)
                    );
            }
            else if (objectType == typeof(LocalizableString))
            {
                contract.OverrideCreator = args =>
                    LocalizableString.Empty;
            }

            return contract;
        }
    }
}
