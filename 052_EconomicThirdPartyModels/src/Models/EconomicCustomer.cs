/*
 * Carries a customer both ways, read from JSON and written back to it. Every member has an ignore
 * condition, so only set values go out: strings and nested objects are skipped when null, numbers
 * and flags when they hold their default. Nested references such as payment terms, group, VAT zone
 * and attention are typed objects, while address and contact details are flat strings.
 */
using System.Text.Json.Serialization;

namespace Economic.ThirdPartyModels.Models
{
    public class EconomicCustomer
    {
        /// <summary>
        /// A customerNumber of 0 is dropped from the output, so a customer without a number is
        /// written with no customerNumber key at all.
        /// </summary>
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault), JsonPropertyName("customerNumber")]
        public int CustomerNumber { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault), JsonPropertyName("currency")]
        public string Currency { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault), JsonPropertyName("paymentTerms")]
        public EconomicPaymentTerm PaymentTerms { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault), JsonPropertyName("customerGroup")]
        public EconomicCustomerGroupSelf CustomerGroup { get; set; }
        /// <summary>
        /// Balance and DueAmount are omitted when exactly 0.0; reading is unaffected, and a missing
        /// key leaves them at 0.
        /// </summary>
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault), JsonPropertyName("balance")]
        public double Balance { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault), JsonPropertyName("dueAmount")]
        public double DueAmount { get; set; }
        /// <summary>
        /// For strings WhenWritingNull and WhenWritingDefault behave alike: only null is skipped,
        /// and an empty string is still written as "".
        /// </summary>
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull), JsonPropertyName("email")]
        public string Email { get; set; }
        /// <summary>
        /// The property keeps its lower-case name ean as it stands.
        /// </summary>
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull), JsonPropertyName("ean")]
        public string ean { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault), JsonPropertyName("name")]
        public string Name { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault), JsonPropertyName("vatZone")]
        public EconomicVatZone VatZone { get; set; }
        /// <summary>
        /// Contacts is plain text here, not a list of contact objects.
        /// </summary>
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull), JsonPropertyName("contacts")]
        public string Contacts { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull), JsonPropertyName("address")]
        public string Address { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull), JsonPropertyName("zip")]
        public string Zip { get; set; }
        /// <summary>
        /// The JSON name is lower-case "city" here, like "city" in the other address types, and
        /// is written exactly as given.
        /// </summary>
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull), JsonPropertyName("city")]
        public string City { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull), JsonPropertyName("country")]
        public string Country { get; set; }
        /// <summary>
        /// Because false is the default, Barred = false is never written; only true reaches the
        /// output, so this flag and EInvoicingDisabledByDefault cannot send an explicit false.
        /// </summary>
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault), JsonPropertyName("barred")]
        public bool Barred { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull), JsonPropertyName("publicEntryNumber")]
        public string PublicEntryNumber { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull), JsonPropertyName("telephoneAndFaxNumber")]
        public string TelephoneAndFaxNumber { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull), JsonPropertyName("mobilePhone")]
        public string MobilePhone { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull), JsonPropertyName("vatNumber")]
        public string VatNumber { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull), JsonPropertyName("corporateIdentificationNumber")]
        public string CorporateIdentificationNumber{ get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull), JsonPropertyName("pNumber")]
        public string PNumber { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull), JsonPropertyName("website")]
        public string Website { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull), JsonPropertyName("self")]
        public string Self { get; set; }
        /// <summary>
        /// Attention is skipped when null; once set, its own rules apply, so customerContactNumber
        /// goes out even as 0.
        /// </summary>
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull), JsonPropertyName("attention")]
        public EconomicAttention Attention { get; set; }
        [JsonIgnore (Condition = JsonIgnoreCondition.WhenWritingDefault), JsonPropertyName("eInvoicingDisabledByDefault")]
        public bool EInvoicingDisabledByDefault { get; set; }
    }
}
