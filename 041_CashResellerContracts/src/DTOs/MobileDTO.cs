/*
 * Holds a mobile record, meaning an MSISDN under a company and product, with optional pricing and
 * closing and binding dates.
 */
using System;

namespace CashReseller.Contracts.DTOs
{
    public class MobileDTO
    {
        public Int32 Id { get; set; }
        public Int32 WlOperatorId { get; set; }
        public Int32 CompanyId { get; set; }
        /// <summary>
        /// This is nullable, unlike CompanyId, so a mobile can have no separate invoice company.
        /// </summary>
        public Int32? InvoiceCompanyId { get; set; }

        public Int32 ProductId { get; set; }
        public String Msisdn { get; set; }
        public String ExternalCompanyId { get; set; }
        public DateTime Activated { get; set; }
        public String InvoiceText { get; set; }
        /// <summary>
        /// CostPrice, CostPricePercent and MonthlyFee may each be null, which means no value is
        /// stored and differs from zero.
        /// </summary>
        public Decimal? CostPrice { get; set; }
        public Decimal? CostPricePercent { get; set; }
        public Decimal? MonthlyFee { get; set; }
        public DateTime? Closed { get; set; }
        public DateTime? BindingEndDate { get; set; }
        public DateTime Created { get; set; }
        public String CreatedUser { get; set; }
        public DateTime? LastEdit { get; set; }
        public String LastEditUser { get; set; }



    }
}
