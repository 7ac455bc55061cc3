/*
 * Describes one tracker for a company, with optional start and close dates, an Msisdn and an
 * optional invoice company id.
 */
using System;

namespace ContractRating.Contracts.DTOs
{

    public class UniqTrackerDTO
    {
        public int Id { get; set; }

        public int Company { get; set; }

        public string Name { get; set; }

        public DateTime? StartDate { get; set; }

        public string Msisdn { get; set; }

        public DateTime? Closed { get; set; }

        public int? InvoiceCompanyId { get; set; }
    }
}
