/*
 * References a delivery location; unlike the other reference types its link key is
 * deliveryLocationSelf, not self. A number of 0 and a null link are omitted.
 */
using System.Text.Json.Serialization;

namespace Economic.ThirdPartyModels.Models
{
    public class EconomicDeliveryLocation
    {
        [JsonIgnore (Condition = JsonIgnoreCondition.WhenWritingDefault), JsonPropertyName("deliveryLocationNumber")]
        public int DeliveryLocationNumber { get; set; }
        [JsonIgnore (Condition = JsonIgnoreCondition.WhenWritingDefault), JsonPropertyName("deliveryLocationSelf")]
        public string DeliveryLocationSelf { get; set; }
    }
}
