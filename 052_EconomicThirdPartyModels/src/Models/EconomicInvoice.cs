/*
 * Maps an invoice to and from JSON, holding header fields, recipient, line items and totals in one
 * object. Most members have no ignore condition and are always written. Only the due date,
 * remainder, gross amount and references drop out at their defaults, and pdf and delivery drop out
 * when null.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Economic.ThirdPartyModels.Models
{
    public class EconomicInvoice
    {
        [JsonPropertyName("draftInvoiceNumber")]
        public int DraftInvoiceNumber { get; set; }

        [JsonPropertyName("bookedInvoiceNumber")]
        public int BookedInvoiceNumber { get; set; }

        [JsonPropertyName("currency")]
        public string Currency { get; set; }

        /// <summary>
        /// Date has no ignore condition, so an unset Date is written as 0001-01-01T00:00:00, and
        /// unset numbers are written as 0.
        /// </summary>
        [JsonPropertyName("date")]
        public DateTime Date { get; set; }

        [JsonPropertyName("dueDate")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public DateTime DueDate { get; set; }

        [JsonPropertyName("layout")]
        public EconomicLayout Layout { get; set; }

        [JsonPropertyName("paymentTerms")]
        public EconomicPaymentTerm PaymentTerm { get; set; }

        [JsonPropertyName("recipient")]
        public EconomicCustomer Recipient { get; set; }

        [JsonPropertyName("lines")]
        public List<EconomicLine> Lines { get; set; }

        [JsonPropertyName("notes")]
        public EconomicNote Notes { get; set; }

        /// <summary>
        /// TotalPrice and PaymentTerm are bound to the keys netAmount and paymentTerms, which
        /// differ from their names.
        /// </summary>
        [JsonPropertyName("netAmount")]
        public decimal TotalPrice { get; set; }

        [JsonPropertyName("remainder")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public decimal Remainder { get; set; }

        [JsonPropertyName("grossAmount")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public decimal GrossAmount { get; set; }

        [JsonPropertyName("pdf")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public EconomicPdf Pdf { get; set; }

        /// <summary>
        /// Customer starts as an empty object, so a new invoice writes a customer object rather
        /// than null unless the property is set to null.
        /// </summary>
        [JsonPropertyName("customer")]
        public EconomicCustomer Customer { get; set; } = new EconomicCustomer();

        [JsonPropertyName("delivery")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public EconomicDelivery Delivery { get; set; }

        [JsonPropertyName("references")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public EconomicReference References { get; set; }
    }
}
