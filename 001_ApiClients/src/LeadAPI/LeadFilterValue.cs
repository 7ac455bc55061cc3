/*
 * Models the filter that the list clients send as JSON in the filter query parameter: a set of
 * field, operator and value conditions joined by a logic string.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace ApiClients.LeadAPI
{
    // A generic filter value
    public class LeadFilterValue
    {
        [JsonPropertyName("field")]
        public string Field { get; set; }

        [JsonPropertyName("operator")]
        public string Operator { get; set; }

        /// <summary>
        /// Declared as object, so the serializer writes whatever runtime type is assigned, such as
        /// a number or a string.
        /// </summary>
        [JsonPropertyName("value")]
        public object Value { get; set; }
    }

    // The main filter containing filters and logic
    public class LeadFilter
    {
        [JsonPropertyName("filters")]
        public List<LeadFilterValue> Filters { get; set; }

        [JsonPropertyName("logic")]
        public string Logic { get; set; }
    }
}
