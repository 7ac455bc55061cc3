/*
 * Describes a customer group by number, name, account, layout and customers link; each key is
 * omitted while it holds its default.
 */
using System.Text.Json.Serialization;

namespace Economic.ThirdPartyModels.Models
{
    public class EconomicCustomerGroup
    {
        [JsonIgnore (Condition = JsonIgnoreCondition.WhenWritingDefault), JsonPropertyName("customerGroupNumber")]
        public int CustomerGroupNumber { get; set; }
        [JsonIgnore (Condition = JsonIgnoreCondition.WhenWritingDefault), JsonPropertyName("name")]
        public string Name { get; set; }
        /// <summary>
        /// Account embeds a full EconomicAccount, whose enum fields are read and written as member
        /// names.
        /// </summary>
        [JsonIgnore (Condition = JsonIgnoreCondition.WhenWritingDefault), JsonPropertyName("account")]
        public EconomicAccount Account { get; set; }
        [JsonIgnore (Condition = JsonIgnoreCondition.WhenWritingDefault), JsonPropertyName("customers")]
        public string Customers { get; set; }
        /// <summary>
        /// The property layOut maps to the key layout.
        /// </summary>
        [JsonIgnore (Condition = JsonIgnoreCondition.WhenWritingDefault), JsonPropertyName("layout")]
        public EconomicLayout layOut { get; set; }
    }
}
