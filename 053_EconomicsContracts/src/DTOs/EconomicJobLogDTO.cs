/*
 * Records one run of a job for a company and header: who started it, start and end times, the
 * period, a success flag, an error message and a fee.
 */
using System;

namespace Economics.Contracts.DTOs
{
    public class EconomicJobLogDTO
    {
        public int Id { get; set; }
        public int WLOperatorId { get; set; }
        public int EconomicJobHeaderId { get; set; }
        public int CompanyId { get; set; }
        public string StartedBy { get; set; }
        public DateTime Started { get; set; }
        /// <summary>
        /// Ended is nullable, unlike Started, so a run without an end time can be stored.
        /// </summary>
        public DateTime? Ended { get; set; }
        public DateTime Period { get; set; }
        public bool Succeeded { get; set; }
        public string ErrorMessage { get; set; }
        public decimal Fee { get; set; }
    }
}
