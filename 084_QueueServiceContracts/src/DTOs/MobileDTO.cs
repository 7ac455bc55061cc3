/*
 * Data for a mobile number tied to a company and an extension. EmployeeId and Closed are nullable
 * and may stay unset.
 */
using System;

namespace QueueService.Contracts.DTOs
{
    public class MobileDTO
    {
        public int MobileId { get; set; }
        public int CompanyId { get; set; }
        public int? EmployeeId { get; set; }
        public int Extension { get; set; }
        public string MobileNumber { get; set; }
        public DateTime? Closed { get; set; }
    }
}
