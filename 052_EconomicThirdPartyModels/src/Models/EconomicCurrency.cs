/*
 * Describes a currency by code, numeric code, name and link, all kept as text read from JSON.
 */
using System.Text.Json.Serialization;

namespace Economic.ThirdPartyModels.Models
{
    public class EconomicCurrency
    {
        [JsonPropertyName("code")]
        public string Code { get; set; }
        /// <summary>
        /// Kept as a string, so a numeric code keeps leading zeros; a bare JSON number here fails
        /// to read by default.
        /// </summary>
        [JsonPropertyName("isoNumber")]
        public string IsoNumber { get; set; }
        [JsonPropertyName("name")]
        public string Name { get; set; }
        [JsonPropertyName("self")]
        public string Self { get; set; }
    }
}
