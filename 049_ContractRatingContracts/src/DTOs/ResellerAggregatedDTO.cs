/*
 * Holds one summed row of reseller usage for an operator, period, company, Msisdn, product and
 * username, split by UsageType, with cost and sales totals as decimals and an int unit count.
 */
using ContractRating.Contracts.Enums;
using System;

namespace ContractRating.Contracts.DTOs
{

    public class ResellerAggregatedDTO
    {

        public int Id { get; set; }

        public int WlOperatorId { get; set; }

        public DateTime Period { get; set; }

        public int CompanyId { get; set; }

        public string Msisdn { get; set; }

        public int ProductId { get; set; }

        public string Username { get; set; }

        public decimal CostPriceSum { get; set; }

        public decimal SalesPriceSum { get; set; }

        public int Units { get; set; }

        public UsageType UsageType { get; set; }
    }
}
