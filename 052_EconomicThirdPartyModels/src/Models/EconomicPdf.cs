/*
 * Holds a PDF's self link and download link; PdfSelf is skipped on write when null, but Download
 * is not.
 */
using System.Text.Json.Serialization;

namespace Economic.ThirdPartyModels.Models
{
    public class EconomicPdf
    {       
        [JsonPropertyName("self")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string PdfSelf { get; set; }

        [JsonPropertyName("download")]
        public string Download { get; set; }
    }
}
