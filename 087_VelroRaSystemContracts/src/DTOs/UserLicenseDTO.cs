/*
 * Carries one employee's license, with start and optional close dates, cancellation details and
 * audit fields; unlike CustomerLicenseDTO it has no trial flag.
 */
using System;

namespace VelroRaSystem.Contracts.DTOs
{
    public class UserLicenseDTO
    {
        public int Id { get; set; }
        public int WLOperatorId { get; set; }
        public int CompanyId { get; set; }
        public int EmployeeId { get; set; }
        public DateTime StartDate { get; set; }
        /// <summary>
        /// Null while the license has no close date.
        /// </summary>
        public DateTime? CloseDate { get; set; }
        public string CancellationCategoryId { get; set; }
        public string CancellationReason { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
