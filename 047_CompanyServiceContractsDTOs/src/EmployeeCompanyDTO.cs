/*
 * Links a company to another company by EmployeeCompanyId, optionally to an employee, with audit
 * fields. HasNoAccess is a nullable flag declared after the audit fields.
 */
using System;

namespace CompanyService.Contracts.DTOs
{
    public class EmployeeCompanyDTO
    {
        public int Id { get; set; }
        public int Company { get; set; }
        public int EmployeeCompanyId { get; set; }
        public int? EmployeeId { get; set; }
        public DateTime? Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime? LastEdit { get; set; }
        public string LastEditUser { get; set; }
        public bool? HasNoAccess { get; set; }
    }
}
