/*
 * Maps a sales order to and from JSON: header dates and currency, amounts in order and base
 * currency, links to customer, delivery, project and layout, and the line items. Nearly every
 * member is omitted on write while it holds its default, so an order built in code sends only the
 * fields that were assigned. Currency is the only required key, and Layout is the only member that
 * is always written.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Economic.ThirdPartyModels.Models
{
    public class EconomicOrder
    {
        [JsonPropertyName("orderNumber")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public int OrderNumber { get; set; }

        [JsonPropertyName("date")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public DateTime Date { get; set; }

        /// <summary>
        /// JsonRequired makes reading throw when the JSON has no currency key, while a null
        /// Currency is dropped on write. An order serialized without a currency therefore cannot be
        /// read back through this class.
        /// </summary>
        [JsonRequired]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        [JsonPropertyName("currency")]
        public string Currency { get; set; }

        [JsonPropertyName("exchangeRate")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public decimal ExchangeRate { get; set; }

        /// <summary>
        /// Amounts follow the same rule: an order with NetAmount 100m and VatAmount 0m writes a
        /// netAmount of 100 and no vatAmount key.
        /// </summary>
        [JsonPropertyName("netAmount")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public decimal NetAmount { get; set; }

        [JsonPropertyName("netAmountInBaseCurrency")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public decimal NetAmountInBaseCurrency { get; set; }

        [JsonPropertyName("grossAmount")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public decimal GrossAmount { get; set; }

        [JsonPropertyName("grossAmountInBaseCurrency")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public decimal GrossAmountInBaseCurrency { get; set; }

        [JsonPropertyName("marginInBaseCurrency")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public decimal MarginInBaseCurrency { get; set; }

        [JsonPropertyName("marginInPercentage")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public decimal MarginInPercentage { get; set; }

        [JsonPropertyName("vatAmount")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public decimal VatAmount { get; set; }

        [JsonPropertyName("roudingAmount")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public decimal RoudingAmount { get; set; }

        [JsonPropertyName("costPriceInBaseCurrency")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public decimal CostPriceInBaseCurrency { get; set; }

        /// <summary>
        /// An unset DueDate equals DateTime.MinValue, so it is left out rather than written as year
        /// 1.
        /// </summary>
        [JsonPropertyName("dueDate")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public DateTime DueDate { get; set; }

        [JsonPropertyName("paymentTerms")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public EconomicPaymentTerm PaymentTerms { get; set; }

        /// <summary>
        /// Customer is typed as EconomicCustomerSelf, while Recipient uses the full
        /// EconomicCustomer model, so the two keys are read into different shapes.
        /// </summary>
        [JsonPropertyName("customer")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public EconomicCustomerSelf Customer { get; set; }

        [JsonPropertyName("recipient")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public EconomicCustomer Recipient { get; set; }

        [JsonPropertyName("deliveryLocation")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public EconomicDeliveryLocation DeliveryLocation { get; set; }

        [JsonPropertyName("delivery")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public EconomicDelivery Delivery { get; set; }

        [JsonPropertyName("notes")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public EconomicNote Note { get; set; }

        [JsonPropertyName("references")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public EconomicReference References { get; set; }

        /// <summary>
        /// A null Lines list is omitted, but an empty list is not a default value and is written as
        /// an empty array.
        /// </summary>
        [JsonPropertyName("lines")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public List<EconomicLine> Lines { get; set; }

        [JsonPropertyName("project")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public EconomicProjectSelf Project { get; set; }

        [JsonPropertyName("pdf")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public EconomicPdf Pdf { get; set; }

        /// <summary>
        /// Layout has no ignore condition, so an order without a layout is written with layout set
        /// to null.
        /// </summary>
        [JsonPropertyName("layout")]
        public EconomicLayout Layout { get; set; }
    }
}
