/*
 * Describes a company SIP extension stored as a decimal, optionally assigned to an employee
 * through the nullable EmployeeId.
 */
using System;

namespace TeamsPresence.Contracts.DTOs
{
    public class SIPExtensionDTO
    {
        public int Id { get; set; }
        public int SIPExtensionId { get; set; }
        public int CompanyId { get; set; }
        public decimal Extension { get; set; }
        public int? EmployeeId { get; set; }
        public DateTime? Closed { get; set; }
    }
}
