/*
 * Holds one employee's state period within a company, with creation and last-edit timestamps and
 * user names.
 */
using System;

namespace EmployeeStateSystem.Contracts.DTOs
{
    public class EmployeeStateDTO
    {
        public int Id { get; set; }
        public int CompanyId { get; set; }
        public int EmployeeId { get; set; }
        public int StateId { get; set; }
        public string Description { get; set; }
        public DateTime Started { get; set; }
        /// <summary>
        /// Only Ended is nullable here; a null value means no end time is recorded.
        /// </summary>
        public DateTime? Ended { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
