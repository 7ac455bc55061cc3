/*
 * Points to one account by number and link; with no ignore condition, 0 and null are still
 * written.
 */
using System.Text.Json.Serialization;

namespace Economic.ThirdPartyModels.Models
{
    public class EconomicAccountSelf
    {
        [JsonPropertyName("accountNumber")]
        public int AccountNumber { get; set; }
        [JsonPropertyName("self")]
        public string Self { get; set; }
    }
}
