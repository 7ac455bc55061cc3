/*
 * Ties a mobile number to a company and, optionally, to an employee; Closed may stay null.
 */
using System;

namespace VelroRaSystem.Contracts.DTOs
{
    public class MobileDTO
    {
        public int MobileId { get; set; }
        public int CompanyId { get; set; }
        public string MobileNumber { get; set; }
        public int? EmployeeId { get; set; }
        public DateTime? Closed { get; set; }
    }
}
