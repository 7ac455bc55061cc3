/*
 * Holds a location's identifier and text plus its employees; Employees stays null until assigned.
 */
using System.Collections.Generic;

namespace GoogleIntegration.Contracts.DTOs
{
    public class CompanyLocationDTO
    {
        public int Id { get; set; }

        public string Location { get; set; }

        public List<EmployeeDTO> Employees { get; set; }
    }
}
