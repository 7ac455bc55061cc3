/*
 * Carries the same employee-state fields as EmployeeStateDTO, minus Id, CompanyId and the audit
 * fields.
 */
using System;

namespace EmployeeStateSystem.Contracts.DTOs
{
    public class EmployeeStateSimpleDTO
    {
        public int EmployeeId { get; set; }
        public int StateId { get; set; }
        public string Description { get; set; }
        public DateTime Started { get; set; }
        public DateTime? Ended { get; set; }
        
    }
}
