/*
 * Nests a draft invoice reference under the key draftInvoice.
 */
using System.Text.Json.Serialization;

namespace Economic.ThirdPartyModels.Models
{
	public class EconomicDraftInvoiceWrapper
    {
		[JsonPropertyName("draftInvoice")]
		public EconomicDraftInvoice DraftInvoice {get;set;}
    }
}
