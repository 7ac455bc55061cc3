/*
 * Generic envelope for list replies: items of T sit under collection, beside paging data and the
 * list's own link; a missing collection key leaves the list null.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Economic.ThirdPartyModels.Models
{
    public class EconomicCollectionResponse<T>
    {
        [JsonPropertyName("collection")]
        public List<T> Collection { get; set; }
        [JsonPropertyName("pagination")]
        public EconomicPagination Pagination { get; set; }
        [JsonPropertyName("self")]
        public string Self { get; set; }
    }
}
