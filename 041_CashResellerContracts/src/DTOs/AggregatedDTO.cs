/*
 * A plain data carrier for a summarized usage row. It ties a period, company, MSISDN and product
 * to cost and sales price sums and a unit count, and it can carry the related ProductDTO and
 * CompanyDTO objects next to their ids.
 */
using CashReseller.Contracts.Enums;
using System;

namespace CashReseller.Contracts.DTOs
{
    public class AggregatedDTO
    {
        public Int32 Id { get; set; }
        public Int32 WlOperatorId { get; set; }

        public DateTime Period { get; set; }
        public Int32 CompanyId { get; set; }

        public String Msisdn { get; set; }
        public Int32 ProductId { get; set; }
        public String Username { get; set; }

        public Decimal CostPriceSum { get; set; }
        public Decimal SalesPriceSum { get; set; }
        public Int32 Units { get; set; }

        public UsageType UsageType { get; set; }

        public DateTime Created { get; set; }
        public DateTime LastEdit { get; set; }

        /// <summary>
        /// Nothing here keeps Product and Company in step with ProductId and CompanyId, and both
        /// default to null until assigned.
        /// </summary>
        public virtual ProductDTO Product { get; set; }
        public virtual CompanyDTO Company { get; set; }

    }
}
