using Newtonsoft.Json;

namespace FendaVia.Em2s.Reporting.Sql
{
    /// <summary>
    /// Provides static methods for serializing and deserializing <see cref="RecurringPeriod"/> (from/)to JSON strings.
    /// </summary>
    internal static class RecurringPeriodSerializer
    {
        /// <summary>
        /// Serializes the provided <see cref="RecurringPeriod"/> <paramref name="period"/> in its JSON representation.
        /// </summary>
        /// <param name="period"> The <see cref="RecurringPeriod"/> to serialize. </param>
        /// <returns> The JSON representation of the provided <see cref="RecurringPeriod"/>. </returns>
        public static string Serialize(RecurringPeriod period)
        {
            // Argument validation
            ValidationHelper.IsNotNull(period, nameof(period));

            // NOTE: Using TypeNameHandling.All here so that type names are written to the JSON representation
            return JsonConvert.SerializeObject(period, new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.All, ContractResolver = new ReportContractsResolver() });
        }

        /// <summary>
        /// Deserializes the provided <paramref name="json"/> representation of a <see cref="RecurringPeriod"/> instance into its deserialized representation.
        /// </summary>
        /// <param name="json"> The JSON representation of a <see cref="RecurringPeriod"/> instance. </param>
        /// <returns> The <see cref="RecurringPeriod"/> instance represented by the provided <paramref name="json"/>. </returns>
        public static RecurringPeriod Deserialize(string json)
        {
            // Argument validation
            ValidationHelper.IsNotNullOrWhiteSpace(json, nameof(json));

            // NOTE: Using TypeNameHandling.All here so that type names are read from the JSON representation
            // NOTE: Using the RecurringPeriodContractResolver to be able to resolve unresolvable types that have been serialized as name-value pair
            return JsonConvert.DeserializeObject<RecurringPeriod>(json, new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.All, ContractResolver = Serialization.RecurringPeriodContractResolver.Instance });
        }
    }
}
