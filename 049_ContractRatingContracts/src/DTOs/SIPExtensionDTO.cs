/*
 * Describes one SIP extension for a company and period, with optional invoice company and state
 * ids and an optional close date.
 */
using System;

namespace ContractRating.Contracts.DTOs
{
    public class SIPExtensionDTO
    {
        public int Company { get; set; }

        public int? InvoiceCompanyId { get; set; }

        public decimal Extension { get; set; }

        public int? StateId { get; set; }

        public DateTime Period { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime? Closed { get; set; }
    }
}
