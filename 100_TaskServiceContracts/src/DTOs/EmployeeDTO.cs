/*
 * Carries an employee's id, name, email and a closing time that may be unset.
 */
using System;

namespace TaskService.Contracts.DTOs
{
    public class EmployeeDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string EmailAddress { get; set; }
        public DateTime? Closed { get; set; }
    }
}
