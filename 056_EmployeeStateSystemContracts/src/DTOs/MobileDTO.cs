using System;

namespace EmployeeStateSystem.Contracts.DTOs
{
    /// <summary>
    /// Mobile device record, optionally bound to an employee and optionally closed.
    /// </summary>
    public class MobileDTO
    {
        public int MobileId { get; set; }//mobile device
        public int CompanyId { get; set; }
        /// <summary>
        /// Null when the mobile is not assigned to any employee.
        /// </summary>
        public int? EmployeeId { get; set; }//this is nullable
        public int Extension { get; set; }
        /// <summary>
        /// Null while the mobile is still open.
        /// </summary>
        public DateTime? Closed { get; set; }//this is nullable
    }
}
