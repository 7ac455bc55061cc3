/*
 * Pairs an employee identifier with a company identifier; plain data only.
 */
using System;

namespace ResellerSystem.Contracts.DTOs
{
    public class EmployeeDTO
    {
        public Int32 EmployeeId { get; set; }

        public Int32 CompanyId { get; set; }
    }
}
