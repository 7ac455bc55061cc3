/*
 * Minimal draft invoice reference; number and link are written even when 0 or null.
 */
using System.Text.Json.Serialization;

namespace Economic.ThirdPartyModels.Models
{
    public class EconomicDraftInvoice
    {
		[JsonPropertyName("draftInvoiceNumber")]
        public int DraftInvoiceNumber { get; set; }

		[JsonPropertyName("self")]
        public string Self { get; set; }
	}
}
