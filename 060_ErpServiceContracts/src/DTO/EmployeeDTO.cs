/*
 * Holds an employee's ID, name and email address, an optional Closed date and an IsActive flag.
 */
using System;

namespace ErpService.Contracts.DTO
{
    public class EmployeeDTO
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string EmailAddress { get; set; }
        public DateTime? Closed { get; set; }
        public bool IsActive { get; set; }
    }
}
