/*
 * Holds delivery address and terms as plain strings; each key is omitted while null, so a partly
 * filled object writes only the fields that are set.
 */
using System.Text.Json.Serialization;

namespace Economic.ThirdPartyModels.Models
{
    public class EconomicDelivery
    {
        [JsonIgnore (Condition = JsonIgnoreCondition.WhenWritingDefault), JsonPropertyName("address")]
        public string Address { get; set; }
        [JsonIgnore (Condition = JsonIgnoreCondition.WhenWritingDefault), JsonPropertyName("zip")]
        public string Zip { get; set; }
        [JsonIgnore (Condition = JsonIgnoreCondition.WhenWritingDefault), JsonPropertyName("city")]
        public string City { get; set; }
        [JsonIgnore (Condition = JsonIgnoreCondition.WhenWritingDefault), JsonPropertyName("country")]
        public string Country { get; set; }
        [JsonIgnore (Condition = JsonIgnoreCondition.WhenWritingDefault), JsonPropertyName("deliveryTerms")]
        public string DeliveryTerms { get; set; }
        /// <summary>
        /// DeliveryDate is kept as text and not parsed, so its format is whatever the JSON carries.
        /// </summary>
        [JsonIgnore (Condition = JsonIgnoreCondition.WhenWritingDefault), JsonPropertyName("deliveryDate")]
        public string DeliveryDate { get; set; }
    }
}
