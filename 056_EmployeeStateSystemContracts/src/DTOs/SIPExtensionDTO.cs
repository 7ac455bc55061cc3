using System;

namespace EmployeeStateSystem.Contracts.DTOs
{
    /// <summary>
    /// SIP extension record, optionally bound to an employee and optionally closed.
    /// </summary>
    public class SIPExtensionDTO
    {
        public int SIPExtensionId { get; set; }//sip extension
        public int Extension { get; set; }
        public int CompanyId { get; set; }
        /// <summary>
        /// Null when the extension is not assigned to any employee.
        /// </summary>
        public int? EmployeeId { get; set; }//this is nullable
        public DateTime? Closed { get; set; }//this is nullable

    }
}
