/*
 * Describes one reseller mobile number for a company and product, with its discount, external
 * company id, activation date and an optional close date.
 */
using System;

namespace ContractRating.Contracts.DTOs
{

    public class ResellerMobileDTO
    {

        public int Id { get; set; }

        public int WlOperatorId { get; set; }

        public int CompanyId { get; set; }

        public int ProductId { get; set; }

        public decimal Discount { get; set; }

        public string Msisdn { get; set; }

        public string ExternalCompanyId { get; set; }

        public DateTime Activated { get; set; }

        public DateTime? Closed { get; set; }
    }
}
