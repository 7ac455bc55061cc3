/*
 * Carries a mobile number linked to a company and optionally to an employee, with an int extension
 * and an optional close time.
 */
using System;

namespace ExtensionStatusService.Contracts.DTOs
{
    public class MobileDTO
    {
        public int MobileId { get; set; }
        public int CompanyId { get; set; }
        public int? EmployeeId { get; set; }
        public string MobileNumber { get; set; }
        public int Extension { get; set; }
        public DateTime? Closed { get; set; }

    }
}
