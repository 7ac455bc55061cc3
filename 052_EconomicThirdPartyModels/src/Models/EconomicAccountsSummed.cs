/*
 * Holds the from and to account references of a summed range; a null end is written as JSON null
 * by default.
 */
using System.Text.Json.Serialization;

namespace Economic.ThirdPartyModels.Models
{
    public class EconomicAccountsSummed
    {
        [JsonPropertyName("fromAccount")]
        public EconomicAccountSelf FromAccount { get; set; }
        [JsonPropertyName("toAccount")]
        public EconomicAccountSelf ToAccount { get; set; }
    }
}
