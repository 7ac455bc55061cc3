/*
 * Maps JSON whose "currentInvoiceHandle" property holds a nested object carrying an id.
 */
using System.Text.Json.Serialization;

namespace Economic.ThirdPartyModels.Models
{
    public class EconomicSoap
    {
        [JsonPropertyName("currentInvoiceHandle")]
        public EconomicCurrentInvoiceHandle CurrentInvoiceHandle { get; set; }
    }
}
