/*
 * References a customer; a number of 0 and a null link are omitted.
 */
using System.Text.Json.Serialization;

namespace Economic.ThirdPartyModels.Models
{
    public class EconomicCustomerSelf
    {
        [JsonIgnore (Condition = JsonIgnoreCondition.WhenWritingDefault), JsonPropertyName("customerNumber")]
        public int CustomerNumber { get; set; }
        /// <summary>
        /// Property Seff maps to the JSON key self.
        /// </summary>
        [JsonIgnore (Condition = JsonIgnoreCondition.WhenWritingDefault), JsonPropertyName("self")]
        public string Seff { get; set; }
    }
}
