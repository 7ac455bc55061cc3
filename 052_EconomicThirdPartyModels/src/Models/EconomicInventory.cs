/*
 * Holds stock and physical figures for an item as JSON, and every member is left out on write
 * while it holds its default. The eight decimal quantities therefore vanish from the output at
 * zero: an item with nothing in stock serializes without inStock rather than with 0.
 */
using System.Text.Json.Serialization;

namespace Economic.ThirdPartyModels.Models
{
    public class EconomicInventory
    {
        [JsonPropertyName("available")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public decimal Available { get; set; }

        [JsonPropertyName("inStock")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public decimal InStock { get; set; }

        [JsonPropertyName("orderedByCustomers")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public decimal OrderedByCustomers { get; set; }

        [JsonPropertyName("orderedFromSuppliers")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public decimal OrderedFromSuppliers { get; set; }

        [JsonPropertyName("packageVolume")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public decimal PackageVolume { get; set; }

        [JsonPropertyName("grossWeight")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public decimal GrossWeight { get; set; }

        [JsonPropertyName("netWeight")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public decimal NetWeight { get; set; }

        /// <summary>
        /// The timestamp is kept as the raw JSON string and is not parsed to a date. It is omitted
        /// only when null, so an empty string is still written.
        /// </summary>
        [JsonPropertyName("inventoryLastUpdated")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string InventoryLastUpdated { get; set; }

        [JsonPropertyName("recommendedCostPrice")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public decimal RecommendedCostPrice { get; set; }
    }
}
