/*
 * Carries one call-control log record: who sent which command and arguments to which extension,
 * whether it succeeded, any error message, and when it was received and executed.
 */
using System;

namespace VelroRaSystem.Contracts.DTOs
{
    public class CallControlLogDTO
    {
        public int Id { get; set; }
        public int WLOperatorId { get; set; }
        public int CompanyId { get; set; }
        public int EmployeeId { get; set; }
        public string EmployeeName { get; set; }
        public string Command { get; set; }
        public string Extension { get; set; }
        public string Arguments { get; set; }
        public bool Success { get; set; }
        public string ErrorMessage { get; set; }
        public DateTime Received { get; set; }
        /// <summary>
        /// Nullable, so a record can exist with no execution time, unlike Received and Created.
        /// </summary>
        public DateTime? Executed { get; set; }
        public DateTime Created { get; set; }
    }
}
