/*
 * Flat row describing one subscription, combining operator, customer, company and product fields
 * with its terms, dates, quantities, per-unit prices and lookup flags. The total prices are not
 * stored; they are worked out from the unit prices and Amount on each read.
 */
using System;

namespace CloudFactorySystem.Contracts.DTOs
{
    public class CustomerSubscriptionDTO
    {
        public int WLOperatorId { get; set; }
        public string WLOperatorName { get; set; }
        public string CustomerId { get; set; }
        public string SubscriptionId { get; set; }
        public int ProductId { get; set; }
        public string Category { get; set; }
        public string ExternalProductId { get; set; }
        public int CompanyId { get; set; }
        public string CustomerName { get; set; }
        public string ProductName { get; set; }
        public int Amount { get; set; }
        public int Used { get; set; }
        public DateTime? CreationDate { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public string BillingTerm { get; set; }
        public int BillingTermMonths { get; set; }
        public string RecursionTerm { get; set; }
        public int RecursionTermMonths { get; set; }

        public decimal? CostPricePerUnit { get; set; }
        public decimal? SalePricePerUnit { get; set; }

        /// <summary>
        /// Null when no unit cost is set, otherwise unit cost times Amount, e.g. 2.50 × 4 = 10.00;
        /// because it is recomputed on each read it reflects later changes to Amount.
        /// </summary>
        public decimal? CostPrice { get { if (!CostPricePerUnit.HasValue) return null; return CostPricePerUnit * this.Amount; } }
        /// <summary>
        /// Same rule as CostPrice, applied to the sale unit price.
        /// </summary>
        public decimal? SalePrice { get { if (!SalePricePerUnit.HasValue) return null; return SalePricePerUnit * this.Amount; } }

        public string Status { get; set; }
        public bool FoundProduct { get; set; }
        public bool HasNoLicenseDetail { get; set; }
        public bool FoundCompany { get; set; }
    }
}
