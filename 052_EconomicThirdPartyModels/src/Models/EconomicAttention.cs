/*
 * Links a customer to one of its contacts by contact number.
 */
using System.Text.Json.Serialization;

namespace Economic.ThirdPartyModels.Models
{
    public class EconomicAttention
    {
        [JsonPropertyName("customerContactNumber")]
        public int CustomerContactNumber { get; set; }

        /// <summary>
        /// The lower-case property name self is used as given; it is dropped when null, while the
        /// number is written even as 0.
        /// </summary>
        [JsonPropertyName("self"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string self { get; set; }
    }
}
