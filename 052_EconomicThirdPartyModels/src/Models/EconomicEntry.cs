/*
 * Maps one accounting entry to and from JSON with System.Text.Json, binding each member to a
 * camelCase key. Every member is skipped on write while it still holds its type's default, so a
 * serialized entry carries only the values that were set. Reading is unaffected: a key missing
 * from the input just leaves its member at the default. The nested types it points to are separate
 * models with their own JSON mapping.
 */
using System;
using Economic.ThirdPartyModels.Enums;
using System.Text.Json.Serialization;

namespace Economic.ThirdPartyModels.Models
{
    public class EconomicEntry
    {
        [JsonPropertyName("costType")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public EconomicCostTypeSelf CostType { get; set; }

        /// <summary>
        /// EntryType is a public field, not a property, so System.Text.Json would skip it without
        /// JsonInclude. The converter reads and writes the enum by member name instead of by
        /// number. The enum member whose value is zero is left out on write, because it is the
        /// default.
        /// </summary>
        [JsonPropertyName("entryType")]
        [JsonInclude]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public EntryType EntryType;

        [JsonPropertyName("account")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public EconomicAccountSelf Account { get; set; }

        /// <summary>
        /// Decimals are dropped when they equal 0m, and 0.00m compares equal to it, so an Amount of
        /// 0.00m produces no amount key at all rather than "amount": 0.
        /// </summary>
        [JsonPropertyName("amount")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public decimal Amount { get; set; }

        [JsonPropertyName("supplierInvoiceNumber")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string SupplierInvoiceNumber { get; set; }

        [JsonPropertyName("amountInBaseCurrency")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public decimal AmountInBaseCurrency { get; set; }

        /// <summary>
        /// A string counts as default only when it is null, so an empty Currency or Text is still
        /// written as an empty string.
        /// </summary>
        [JsonPropertyName("currency")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Currency { get; set; }

        /// <summary>
        /// An unset Date or DueDate equals DateTime.MinValue and is omitted; any other value is
        /// written in the serializer's ISO 8601 form.
        /// </summary>
        [JsonPropertyName("date")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public DateTime Date { get; set; }

        [JsonPropertyName("dueDate")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public DateTime DueDate { get; set; }

        [JsonPropertyName("departmentalDistribution")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public EconomicDepartmentalDistributionSelf DepartmentalDistribution { get; set; }

        [JsonPropertyName("project")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public EconomicProjectSelf Project { get; set; }

        /// <summary>
        /// Integer numbers such as EntryNumber, VoucherNumber and InvoiceNumber are omitted at 0,
        /// so zero cannot be sent as an explicit value through this class.
        /// </summary>
        [JsonPropertyName("entryNumber")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public int EntryNumber { get; set; }

        [JsonPropertyName("text")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Text { get; set; }

        [JsonPropertyName("vatAccounts")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public EconomicVatAccountSelf VatAccounts { get; set; }

        [JsonPropertyName("customer")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public EconomicCustomerSelf Customer { get; set; }

        [JsonPropertyName("supplier")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public EconomicSupplierSelf Supplier { get; set; }

        [JsonPropertyName("unit1")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public EconomicUnit Unit1 { get; set; }

        [JsonPropertyName("unit2")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public EconomicUnit Unit2 { get; set; }

        [JsonPropertyName("quantity1")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public decimal Quantity1 { get; set; }

        [JsonPropertyName("quantity2")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public decimal Quantity2 { get; set; }

        [JsonPropertyName("voucherNumber")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public int VoucherNumber { get; set; }

        [JsonPropertyName("bookedInvoice")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public EconomicInvoice BookedInvoice { get; set; }

        [JsonPropertyName("invoiceNumber")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public int InvoiceNumber { get; set; }

        [JsonPropertyName("remainder")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public decimal Remainder { get; set; }

        [JsonPropertyName("remainderInBaseCurrency")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public decimal RemainderInBaseCurrency { get; set; }
    }
}
