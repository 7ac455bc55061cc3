/*
 * Reads the paging block of a list response: page size limits, result counts and links to the
 * first, next and last pages. No member has an ignore condition, and a link key missing from the
 * JSON leaves its string null.
 */
using System.Text.Json.Serialization;

namespace Economic.ThirdPartyModels.Models
{
    public class EconomicPagination
    {
        [JsonPropertyName("maxPageSizeAllowed")]
        public int MaxPageSizeAllowed { get; set; }

        [JsonPropertyName("skipPages")]
        public int SkipPages { get; set; }

        [JsonPropertyName("pageSize")]
        public int PageSize { get; set; }

        [JsonPropertyName("results")]
        public int Results { get; set; }

        [JsonPropertyName("resultsWithoutFilter")]
        public int ResultsWithoutFilter { get; set; }

        [JsonPropertyName("firstPage")] 
        public string FirstPage { get; set; }
        
        [JsonPropertyName("nextPage")] 
        public string NextPage { get; set; }
        
        [JsonPropertyName("lastPage")] 
        public string LastPage { get; set; }
    }
}
