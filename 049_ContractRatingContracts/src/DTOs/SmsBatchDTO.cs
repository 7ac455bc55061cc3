/*
 * Describes one SMS batch for a company, with its sales rate, Processed flag and optional message
 * count.
 */
using System;

namespace ContractRating.Contracts.DTOs
{
    public class SMSBatchDTO
    {
        public int Id { get; set; }

        public int CompanyId { get; set; }

        public string To { get; set; }

        public DateTime SentTime { get; set; }

        public bool Processed { get; set; }

        public decimal SalesRate { get; set; }

        public int? MessageQuantity { get; set; }
    }
}
