/*
 * Refers to a supplier by number and self link; a SupplierNumber of 0 or a null Self is skipped on
 * write.
 */
using System.Text.Json.Serialization;

namespace Economic.ThirdPartyModels.Models
{
    public class EconomicSupplierSelf
    {
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        [JsonPropertyName("supplierNumber")]
        public int SupplierNumber { get; set; }

        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        [JsonPropertyName("self")]
        public string Self { get; set; }
    }
}
