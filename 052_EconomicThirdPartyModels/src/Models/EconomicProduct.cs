/*
 * Binds a product to JSON. ProductNumber and Self have no ignore condition and are written even
 * when null. The other properties are left out when they hold their default, so a CostPrice of 0
 * is not sent.
 */
using System.Text.Json.Serialization;

namespace Economic.ThirdPartyModels.Models
{
    public class EconomicProduct
    {
        [JsonPropertyName("productNumber")]
        public string ProductNumber { get; set; }

        /// <summary>
        /// Name through Inventory are virtual, so a derived type can override them.
        /// </summary>
        [JsonPropertyName("name")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public virtual string? Name { get; set; }

        [JsonPropertyName("description")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public virtual string? Description { get; set; }

        [JsonPropertyName("costPrice")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public virtual decimal CostPrice { get; set; }

        [JsonPropertyName("productGroup")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public virtual EconomicProductGroup? ProductGroup { get; set; }

        [JsonPropertyName("inventory")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public virtual EconomicInventory? Inventory { get; set; }

        [JsonPropertyName("self")]
        public string Self { get; set; }
    }
}
