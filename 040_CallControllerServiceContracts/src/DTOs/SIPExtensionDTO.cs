/*
 * Describes a SIP extension record in a company, with an optional employee and an optional close
 * time.
 */
using System;

namespace CallControllerService.Contracts.DTOs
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
