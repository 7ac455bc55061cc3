/*
 * Plain data holder for an employee's email address within a company, with an optional closing
 * time.
 */
using System;

namespace CalendarService.Contracts.DTOs
{
    public class EmployeeDTO
    {
        public int Id { get; set; }
        public int EmployeeId { get; set; }
        public int CompanyId { get; set; }
        public string EmailAddress { get; set; }
        public DateTime ? Closed { get; set; }
    }
}
