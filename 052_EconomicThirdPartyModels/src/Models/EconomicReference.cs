/*
 * Groups the contact, sales person, vendor and free-text references, and each is left out on write
 * when null.
 */
using System.Text.Json.Serialization;

namespace Economic.ThirdPartyModels.Models
{
    public class EconomicReference
    {
        [JsonPropertyName("customerContact")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public EconomicCustomerContact CustomerContact { get; set; }

        /// <summary>
        /// The JSON name salesPerson binds to SalePerson, and vendorReference uses the same
        /// EconomicEmployeeSelf type.
        /// </summary>
        [JsonPropertyName("salesPerson")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public EconomicEmployeeSelf SalePerson { get; set; }

        [JsonPropertyName("vendorReference")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public EconomicEmployeeSelf VendorReference { get; set; }

        /// <summary>
        /// Other is free text rather than a nested reference.
        /// </summary>
        [JsonPropertyName("other")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Other { get; set; }
    }
}
