/*
 * JSON shape for a whole filter: the condition list under "filters" and the joining word under
 * "logic", read as and or or.
 */
using System.Collections.Generic;


namespace FilterTool.Models
{
    /// <summary>
    /// Project models
    /// </summary>
    public class Filter
    {
        [System.Text.Json.Serialization.JsonPropertyName("filters")]
        public List<FilterValue> Filters { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("logic")]
        public string? Logic { get; set; }
    }
}
