/*
 * Binds a VAT zone to JSON. VatZoneNumber has no ignore condition, so it is written even when 0,
 * while Name and Self are skipped when null.
 */
using System.Text.Json.Serialization;

namespace Economic.ThirdPartyModels.Models
{
    public class EconomicVatZone
    {
        [JsonPropertyName("name")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string? Name { get; set; }

        [JsonPropertyName("vatZoneNumber")]
        public int VatZoneNumber { get; set; }

        /// <summary>
        /// Both flags are omitted when false, so the output only ever carries true for either flag.
        /// </summary>
        [JsonPropertyName("enabledForCustomer")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool EnabledForCustomer { get; set; }

        [JsonPropertyName("enabledForSupplier")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool EnabledForSupplier { get; set; }

        [JsonPropertyName("self")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string? Self { get; set; }
    }
}
