/*
 * References a customer group; the number is always written, even 0, while the link is dropped
 * when null.
 */
using System.Text.Json.Serialization;

namespace Economic.ThirdPartyModels.Models
{
    public class EconomicCustomerGroupSelf
    {
        [JsonPropertyName("customerGroupNumber")]
        public int CustomerGroupNumber { get; set; }
        [JsonIgnore (Condition = JsonIgnoreCondition.WhenWritingDefault), JsonPropertyName("self")]
        public string Self { get; set; }
    }
}
