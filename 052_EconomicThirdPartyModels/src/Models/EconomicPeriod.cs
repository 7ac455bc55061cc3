/*
 * Binds an accounting period to JSON, and every property is left out on write when it holds its
 * default. Dates default to DateTime.MinValue, so an unset FromDate or ToDate is omitted rather
 * than written as that value.
 */
using System;
using System.Text.Json.Serialization;

namespace Economic.ThirdPartyModels.Models
{
    public class EconomicPeriod
    {
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        [JsonPropertyName("periodNumber")]
        public int PeriodNumber { get; set; }

        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        [JsonPropertyName("accountingYear")]
        public EconomicAccountingYear? AccountingYear { get; set; }

        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        [JsonPropertyName("fromDate")]
        public DateTime FromDate { get; set; }

        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        [JsonPropertyName("toDate")]
        public DateTime ToDate { get; set; }

        /// <summary>
        /// Entries and Totals are plain strings, not nested objects, and a null value leaves them
        /// out of the output.
        /// </summary>
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        [JsonPropertyName("entries")]
        public string Entries { get; set; }

        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        [JsonPropertyName("totals")]
        public string Totals { get; set; }

        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        [JsonPropertyName("self")]
        public string? Self { get; set; }
    }
}
