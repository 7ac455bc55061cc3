/*
 * Carries a company's license under a WLOperatorId, with its start date, optional close date,
 * trial flag, cancellation details and audit users and times.
 */
using System;

namespace VelroRaSystem.Contracts.DTOs
{
    public class CustomerLicenseDTO
    {
        public int Id { get; set; }
        public int WLOperatorId { get; set; }
        public int CompanyId { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime? CloseDate { get; set; }
        public bool IsTrial { get; set; }
        /// <summary>
        /// A string, the same type as CancellationCategoryDTO.Id.
        /// </summary>
        public string CancellationCategoryId { get; set; }
        public string CancellationReason { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
