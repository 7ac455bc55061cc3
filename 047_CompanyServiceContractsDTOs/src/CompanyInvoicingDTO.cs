/*
 * Holds a company's billing setup: account number, bank account, EAN, invoice text and email,
 * price-list and contract references, discount and credit rating. CompanyId links it to
 * CompanyDTO.Invoicing.
 */
using System;

namespace CompanyService.Contracts.DTOs
{
    public class CompanyInvoicingDTO
    {
        public int Id { get; set; }
        public int CompanyId { get; set; }
        /// <summary>
        /// Non-nullable int, so an unset account number reads as 0 rather than null.
        /// </summary>
        public int AccountNumber { get; set; }
        public string BankAccount { get; set; }
        /// <summary>
        /// EAN is a string, so any leading zeros survive, unlike an int field.
        /// </summary>
        public string EAN { get; set; }
        public string InvoiceText { get; set; }
        public string InvoiceEmail { get; set; }
        public bool? NoVATEU { get; set; }
        public int EconomicSystemID { get; set; }
        /// <summary>
        /// The three price-list references are separate and optional, so any mix of them can be set
        /// or null.
        /// </summary>
        public int? CallPricelistID { get; set; }
        public int? CallRatesNational_PriceListID { get; set; }
        public int? CallSalesRatesInternational_PriceListID { get; set; }
        public int? SubscriptionContractID { get; set; }
        public int? DiscountID { get; set; }
        public string CreditRating { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime? LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
