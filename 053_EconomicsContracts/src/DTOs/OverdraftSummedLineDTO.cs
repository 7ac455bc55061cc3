/*
 * Holds one summed line of an overdraft report: invoice text and amount, a long Usage, an int
 * Amount, the usage and amount types and a product id string.
 */
using Economics.Contracts.Enums;
using System;

namespace Economics.Contracts.DTOs
{
    public class OverdraftSummedLineDTO
    {
        public int Id { get; set; }
        public int OverdraftReportId { get; set; }
        public string InvoiceText { get; set; }
        public decimal InvoiceAmount { get; set; }
        public long Usage { get; set; }
        public int Amount { get; set; }
        public InvoiceUsageType Type { get; set; }
        public AmountType AmountType { get; set; }
        public string EconomicProductId { get; set; }
    }
}
