/*
 * Carries a SIP extension of a company, with an optional employee and close time; Extension is an
 * int here, not a string.
 */
using System;

namespace ExtensionStatusService.Contracts.DTOs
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
