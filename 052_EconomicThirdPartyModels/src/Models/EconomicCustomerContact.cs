/*
 * Describes one contact person of a customer, linked back to it through customerSelf. Every member
 * except Name is left out of written JSON while it holds its default of null, 0 or false.
 */
using System.Text.Json.Serialization;

namespace Economic.ThirdPartyModels.Models
{
    public class EconomicCustomerContact
    {
        [JsonIgnore (Condition = JsonIgnoreCondition.WhenWritingDefault), JsonPropertyName("customerContactNumber")]
        public int CustomerContactNumber { get; set; }
        [JsonIgnore (Condition = JsonIgnoreCondition.WhenWritingDefault), JsonPropertyName("email")]
        public string Email { get; set; }
        /// <summary>
        /// Name has no ignore condition, so it is written even when null, as "name": null by
        /// default.
        /// </summary>
        [JsonPropertyName("name")]
        public string Name { get; set; }

        [JsonIgnore (Condition = JsonIgnoreCondition.WhenWritingDefault), JsonPropertyName("phone")]
        public string Phone { get; set; }
        [JsonIgnore (Condition = JsonIgnoreCondition.WhenWritingDefault), JsonPropertyName("eInvoiceId")]
        public string EInvoiceId { get; set; }
        [JsonIgnore (Condition = JsonIgnoreCondition.WhenWritingDefault), JsonPropertyName("notes")]
        public string Notes { get; set; }
        /// <summary>
        /// Deleted = false and SortKey = 0 are both omitted, so only true and non-zero values reach
        /// the output.
        /// </summary>
        [JsonIgnore (Condition = JsonIgnoreCondition.WhenWritingDefault), JsonPropertyName("deleted")]
        public bool Deleted { get; set; }
        /// <summary>
        /// The property keeps its lower-case name customerSelf; it is dropped when null.
        /// </summary>
        [JsonIgnore (Condition = JsonIgnoreCondition.WhenWritingDefault), JsonPropertyName("customerSelf")]
        public EconomicCustomerSelf customerSelf { get; set; }
        [JsonIgnore (Condition = JsonIgnoreCondition.WhenWritingDefault), JsonPropertyName("sortKey")]
        public int SortKey { get; set; }
        [JsonIgnore (Condition = JsonIgnoreCondition.WhenWritingDefault), JsonPropertyName("self")]
        public string Self { get; set; }
    }
}
