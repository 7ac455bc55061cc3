/*
 * Describes a mobile number record in a company, with an optional employee and an optional close
 * time.
 */
using System;

namespace CallControllerService.Contracts.DTOs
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
