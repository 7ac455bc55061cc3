/*
 * Describes a company mobile number; EmployeeId is nullable, so a number can exist without an
 * assigned employee.
 */
using System;

namespace TeamsPresence.Contracts.DTOs
{
    public class MobileDTO
    {
        public int Id { get; set; }
        public int MobileId { get; set; }
        public int CompanyId { get; set; }
        public string MobileNumber { get; set; }
        public string Name { get; set; }
        public int? EmployeeId { get; set; }
        public DateTime? Closed { get; set; }
    }
}
