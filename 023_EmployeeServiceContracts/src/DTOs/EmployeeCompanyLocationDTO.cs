/*
 * Assigns an employee to a company location within a company and operator. The creation and
 * last-edit timestamps are nullable, and the user names that go with them are plain strings.
 */
using System;

namespace EmployeeService.Contracts.DTOs
{
    public class EmployeeCompanyLocationDTO
    {
        public int Id { get; set; }

        public int WLOperatorId { get; set; }

        public int Company { get; set; }

        public int EmployeeId { get; set; }

        public int CompanyLocationId { get; set; }

        public DateTime? LastEdit { get; set; }

        public string LastEditUser { get; set; }

        public DateTime? Created { get; set; }

        public string CreatedUser { get; set; }
    }
}
