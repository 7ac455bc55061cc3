/*
 * Holds one raw sales record row as imported, with source columns kept as strings, ints, decimals
 * and dates, plus a normalization result and message. The class has only auto-properties, so no
 * field is parsed, checked or derived from another here.
 */
using TaldeFen.Enums;
using System;

namespace TaldeFen.Contracts
{
    public class ZenranixSalesRecordRawDTO
    {
        public NormalizationResult NormalizationResult {
            get; set; }

        public string NormalizationMessage {
            get; set; }

        public Int64 ID {
            get; set; }

        public int ImportBatchId {
            get; set; }

        public System.DateTime ImportPeriod {
            get; set; }

        public string Description {
            get; set; }

        public string CustomerName {
            get; set; }

        public string SubscriptionCostgroup {
            get; set; }

        public int AccountID {
            get; set; }

        public string ArticleNumber {
            get; set; }

        /// <summary>
        /// InvoiceNumber and the account numbers are ints, so a missing value reads as 0, not null.
        /// </summary>
        public int InvoiceNumber {
            get; set; }

        public int TargetAccountID {
            get; set; }

        public System.DateTime InvoiceDate {
            get; set; }

        public int AccountNumber {
            get; set; }

        public int TargetAccountNumber {
            get; set; }

        public string ProductGroup {
            get; set; }

        public int ProductNumber {
            get; set; }

        /// <summary>
        /// ProductIdentifier is a string; product mappings key on a Zenranix product identifier of
        /// the same type.
        /// </summary>
        public string ProductIdentifier {
            get; set; }

        public string ArticleName {
            get; set; }

        public int Interval {
            get; set; }

        public string InvoiceType {
            get; set; }

        /// <summary>
        /// Period is a string, kept apart from the DateTime StartPeriod and the nullable
        /// StopPeriod; nothing here checks that it agrees with them or with ImportPeriod.
        /// </summary>
        public string Period {
            get; set; }

        public System.DateTime StartPeriod {
            get; set; }

        /// <summary>
        /// StopPeriod can be null, while StartPeriod falls back to DateTime.MinValue when unset.
        /// </summary>
        public System.Nullable<System.DateTime> StopPeriod {
            get; set; }

        public decimal UnitPrice {
            get; set; }

        public int Amount {
            get; set; }

        public decimal Vat {
            get; set; }

        public decimal VatReversed {
            get; set; }

        /// <summary>
        /// TotalPrice, Vat, VatReversed and TotalVatAmount are separate decimals; none is computed
        /// from UnitPrice and Amount, so TotalPrice need not equal UnitPrice times Amount.
        /// </summary>
        public decimal TotalPrice {
            get; set; }

        public string ProductCode {
            get; set; }

        public string UsageType {
            get; set; }

        /// <summary>
        /// UsageAmount and UsageDuration are strings, unlike the numeric Amount, so any numeric use
        /// needs parsing by the caller.
        /// </summary>
        public string UsageAmount {
            get; set; }

        public string UsageDuration {
            get; set; }

        public string MobileNumber {
            get; set; }

        public string Extension {
            get; set; }

        public string ChannelName {
            get; set; }

        public string Address {
            get; set; }

        public string Dealer {
            get; set; }

        public string Reference {
            get; set; }

        public string ProductName {
            get; set; }

        public string ProductDescription {
            get; set; }

        public string EndCustomerName {
            get; set; }

        public string ChannelID {
            get; set; }

        /// <summary>
        /// Nothing here links the absolute totals to CreditOrDebit or to TotalPrice.
        /// </summary>
        public decimal AbsoluteTotalPrice {
            get; set; }

        public string CreditOrDebit {
            get; set; }

        public decimal AbsoluteTotalPriceIncludingVat {
            get; set; }

        public decimal TotalVatAmount {
            get; set; }

        public string StockKeepingUnit {
            get; set; }

        /// <summary>
        /// AmountNew is a string while Amount is an int; the two are not linked here.
        /// </summary>
        public string AmountNew {
            get; set; }

        public string AccountidOfTheDealer {
            get; set; }

        public string CompanyNameOfTheDealer {
            get; set; }

        public string Currency {
            get; set; }

        public string CostCenter {
            get; set; }

        public string SubscriptionUUID {
            get; set; }

        public string GeneralReference {
            get; set; }

        public string CustomerLedgerAccountNumber {
            get; set; }

        public string WholesalerLedgerAccountNumber {
            get; set; }

        public string VatLedgerAccountNumber {
            get; set; }
    }
}
