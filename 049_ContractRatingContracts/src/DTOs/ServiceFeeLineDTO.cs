/*
 * Holds one fee line for a company's invoice: text, amount, usage and count, tagged with the kind
 * of usage, the amount unit, the subscription type and an EconomicProductId string.
 */
using ContractRating.Contracts.Enums;
using System;

namespace ContractRating.Contracts.DTOs
{
    public class ServiceFeeLineDTO
    {
        public int CompanyId { get; set; }
        public string InvoiceText { get; set; }
        public decimal InvoiceAmount { get; set; }
        public long Usage { get; set; }
        public int Amount { get; set; }

        public InvoiceUsageType Type { get; set; }
        public AmountType AmountType { get; set; }
        public string EconomicProductId { get; set; }
        public SubscriptionType SubscriptionType { get; set; }
    }
}
