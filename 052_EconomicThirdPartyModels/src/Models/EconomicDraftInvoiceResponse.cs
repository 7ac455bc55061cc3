/*
 * Maps the full JSON reply for a draft invoice, with helper types for its nested objects declared
 * alongside. None of these members has an ignore condition, so serializing an instance writes
 * every key, nulls and zeros included. Money values are decimal here, unlike the double balances
 * in EconomicCustomer, so amounts read from JSON hold decimal fractions exactly. Dates stay
 * strings except lastUpdated, which is parsed into DateTime.
 */
using Economic.ThirdPartyModels.Enums;
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Economic.ThirdPartyModels.Models
{
    public class EconomicDraftInvoiceResponse
    {
        [JsonPropertyName("draftInvoiceNumber")]
        public int DraftInvoiceNumber { get; set; }
        /// <summary>
        /// BookedInvoiceNumber reads as 0 when the key is missing.
        /// </summary>
        [JsonPropertyName("bookedInvoiceNumber")]
        public int BookedInvoiceNumber { get; set; }
        /// <summary>
        /// The path soap.currentInvoiceHandle.id reaches CurrentInvoiceHandle.Id through Soap.
        /// </summary>
        [JsonPropertyName("soap")]
        public Soap Soap { get; set; }
        [JsonPropertyName("templates")]
        public Templates Templates { get; set; }
        [JsonPropertyName("attachment")]
        public string Attachment { get; set; }
        [JsonPropertyName("lines")]
        public List<EconomicLine> Lines { get; set; }
        [JsonPropertyName("date")]
        public string Date { get; set; }
        [JsonPropertyName("currency")]
        public string Currency { get; set; }
        /// <summary>
        /// These keys must hold JSON numbers; a quoted number fails to read unless the serializer
        /// options allow reading numbers from strings.
        /// </summary>
        [JsonPropertyName("exchangeRate")]
        public decimal ExchangeRate { get; set; }
        [JsonPropertyName("netAmount")]
        public decimal NetAmount { get; set; }
        [JsonPropertyName("netAmountInBaseCurrency")]
        public decimal NetAmountInBaseCurrency { get; set; }
        [JsonPropertyName("grossAmount")]
        public decimal GrossAmount { get; set; }
        [JsonPropertyName("grossAmountInBaseCurrency")]
        public decimal GrossAmountInBaseCurrency { get; set; }
        [JsonPropertyName("marginInBaseCurrency")]
        public decimal MarginInBaseCurrency { get; set; }
        [JsonPropertyName("marginPercentage")]
        public decimal MarginPercentage { get; set; }
        [JsonPropertyName("vatAmount")]
        public decimal VatAmount { get; set; }
        [JsonPropertyName("roundingAmount")]
        public decimal RoundingAmount { get; set; }
        [JsonPropertyName("costPriceInBaseCurrency")]
        public decimal CostPriceInBaseCurrency { get; set; }
        [JsonPropertyName("dueDate")]
        public string DueDate { get; set; }
        /// <summary>
        /// This PaymentTerms type is declared below and differs from the EconomicPaymentTerm that
        /// EconomicCustomer uses.
        /// </summary>
        [JsonPropertyName("paymentTerms")]
        public PaymentTerms PaymentTerms { get; set; }
        [JsonPropertyName("customer")]
        public EconomicCustomer Customer { get; set; }
        [JsonPropertyName("recipient")]
        public Recipient Recipient { get; set; }
        [JsonPropertyName("notes")]
        public Notes Notes { get; set; }
        [JsonPropertyName("layout")]
        public Layout Layout { get; set; }
        [JsonPropertyName("pdf")]
        public EconomicPdf Pdf { get; set; }
        /// <summary>
        /// LastUpdated is the only parsed date; a value not in ISO 8601 form makes the whole reply
        /// fail to deserialize.
        /// </summary>
        [JsonPropertyName("lastUpdated")]
        public DateTime LastUpdated { get; set; }
        [JsonPropertyName("self")]
        public string Self { get; set; }
    }

    /// <summary>
    /// Wraps the numeric id found under soap.currentInvoiceHandle.
    /// </summary>
    public class CurrentInvoiceHandle
    {
        [JsonPropertyName("id")]
        public int Id { get; set; }
    }

    public class Layout
    {
        [JsonPropertyName("layoutNumber")]
        public int LayoutNumber { get; set; }
        [JsonPropertyName("self")]
        public string Self { get; set; }
    }

    public class Notes
    {
        [JsonPropertyName("heading")]
        public string Heading { get; set; }
        [JsonPropertyName("textLine1")]
        public string TextLine1 { get; set; }
        [JsonPropertyName("textLine2")]
        public string TextLine2 { get; set; }
    }

    /// <summary>
    /// Payment terms as they appear in the reply; daysOfCredit reads as 0 when missing.
    /// </summary>
    public class PaymentTerms
    {
        [JsonPropertyName("paymentTermsNumber")]
        public int PaymentTermsNumber { get; set; }
        [JsonPropertyName("daysOfCredit")]
        public int DaysOfCredit { get; set; }
        [JsonPropertyName("name")]
        public string Name { get; set; }
        [JsonPropertyName("paymentTermsType")]
        public string PaymentTermsType { get; set; }
        [JsonPropertyName("self")]
        public string Self { get; set; }
    }

    /// <summary>
    /// Recipient carries its own copy of the address and uses the keys pNr and cvr, not the pNumber
    /// and corporateIdentificationNumber keys of EconomicCustomer.
    /// </summary>
    public class Recipient
    {
        [JsonPropertyName("name")]
        public string Name { get; set; }
        [JsonPropertyName("address")]
        public string Address { get; set; }
        [JsonPropertyName("zip")]
        public string Zip { get; set; }
        [JsonPropertyName("city")]
        public string City { get; set; }
        [JsonPropertyName("vatZone")]
        public EconomicVatZone VatZone { get; set; }
        [JsonPropertyName("pNr")]
        public string PNr { get; set; }
        [JsonPropertyName("cvr")]
        public string Cvr { get; set; }
    }

    /// <summary>
    /// Soap only carries the handle object; a missing key leaves it null, so reading
    /// Soap.CurrentInvoiceHandle.Id needs null checks.
    /// </summary>
    public class Soap
    {
        [JsonPropertyName("currentInvoiceHandle")]
        public CurrentInvoiceHandle CurrentInvoiceHandle { get; set; }
    }

    public class Templates
    {
        [JsonPropertyName("bookingInstructions")]
        public string BookingInstructions { get; set; }
        [JsonPropertyName("self")]
        public string Self { get; set; }
    }
}
