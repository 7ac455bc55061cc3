/*
 * Maps a payment term to and from JSON with System.Text.Json, giving each property an explicit
 * JSON name. Every property except PaymentTermsNumber is left out on write when it holds its
 * default, so a partly filled instance yields a short payload. PaymentTermsNumber has no ignore
 * condition of its own, so it is written even when it is 0. The nested account and customer
 * references use separate self-reference model types.
 */
using Economic.ThirdPartyModels.Enums;
using System.Text.Json.Serialization;

namespace Economic.ThirdPartyModels.Models
{
    public class EconomicPaymentTerm
    {
        [JsonPropertyName("paymentTermsNumber")]
        public int PaymentTermsNumber { get; set; }

        [JsonPropertyName("daysOfCredit")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public int DaysOfCredit { get; set; }

        [JsonPropertyName("name")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string? Name { get; set; }

        /// <summary>
        /// The converter writes the member name as text, for example "invoiceMonth". Because net is
        /// 0, the default, WhenWritingDefault leaves a net value out of the output entirely.
        /// </summary>
        [JsonPropertyName("paymentTermsType")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public PaymentTermsType PaymentTersType { get; set; }

        [JsonPropertyName("contraAccountForPrepaidAmount")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public EconomicAccountSelf? ContraAccountForPrepaidAmount { get; set; }

        [JsonPropertyName("contraAccountForRemainderAmount")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public EconomicAccountSelf? ContraAccountForRemainderAmount { get; set; }

        /// <summary>
        /// Percentages are whole numbers, and 0 is omitted on write, so a zero share cannot be sent
        /// explicitly.
        /// </summary>
        [JsonPropertyName("percentageForPrepaidAmount")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public int PercentageForPrepaidAmount { get; set; }

        [JsonPropertyName("percentageForRemainderAmount")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public int PercentageForRemainderAmount { get; set; }

        [JsonPropertyName("creditCardCompany")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public EconomicCustomerSelf? CreditCardCompany { get; set; }

        [JsonPropertyName("self")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string? Self { get; set; }
    }
}
