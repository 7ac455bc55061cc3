/*
 * Holds a company's integer quota, with the users and timestamps for its creation and last edit.
 */
using System;

namespace SMSGateway.Contracts.DTOs
{
    public class CompanyQuotaDTO
    {
        public int CompanyId { get; set; }
        public int Quota { get; set; }
        public string CreatedUser { get; set; }
        public DateTime Created { get; set; }
        public DateTime LastEdit { get; set; }
        /// <summary>
        /// Starts as an empty string rather than null, unlike CreatedUser.
        /// </summary>
        public string LastEditUser { get; set; } = "";
    }
}
