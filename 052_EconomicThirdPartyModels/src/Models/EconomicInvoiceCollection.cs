/*
 * Maps one JSON page of invoices: the "collection" list, the "pagination" object and the "self"
 * string.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Economic.ThirdPartyModels.Models
{
    public class EconomicInvoiceCollection
    {
        /// <summary>
        /// Stays null if the JSON lacks this key.
        /// </summary>
        [JsonPropertyName("collection")]
        public List<EconomicInvoice> Collection { get; set; }
        [JsonPropertyName("pagination")]
        public EconomicPagination Pagination { get; set; }
        [JsonPropertyName("self")]
        public string Self { get; set; }
    }
}
