/*
 * Ties a SIP extension to a company and an optional employee; Extension is a decimal here, not a
 * string.
 */
using System;

namespace VelroRaSystem.Contracts.DTOs
{
    public class SIPExtensionDTO
    {
        public int SIPExtensionId { get; set; }
        public int CompanyId { get; set; }
        public decimal Extension { get; set; }
        public int? EmployeeId { get; set; }
        public DateTime? Closed { get; set; }
    }
}
