/*
 * Data for a SIP extension number within a company, with an optional employee and an optional
 * closing time.
 */
using System;

namespace QueueService.Contracts.DTOs
{
    public class SIPExtensionDTO
    {
        public int SIPExtensionId { get; set; }
        public int Extension { get; set; }
        public int CompanyId { get; set; }
        public int? EmployeeId { get; set; }
        public DateTime? Closed { get; set; }
    }
}
