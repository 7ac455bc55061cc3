/*
 * Binds one account's base-currency total over a date range to JSON. Every property is dropped on
 * write when it holds its default, so a total of exactly 0m is omitted, and so is a date left at
 * DateTime.MinValue.
 */
using System;
using System.Text.Json.Serialization;

namespace Economic.ThirdPartyModels.Models
{
    public class EconomicPeriodTotal
    {
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        [JsonPropertyName("totalInBaseCurrency")]
        public decimal TotalInBaseCurrency { get; set; }

        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        [JsonPropertyName("account")]
        public EconomicAccountSelf? Account { get; set; }

        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        [JsonPropertyName("fromDate")]
        public DateTime FromDate { get; set; }

        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        [JsonPropertyName("toDate")]
        public DateTime ToDate { get; set; }

        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        [JsonPropertyName("self")]
        public string? Self { get; set; }
    }
}
