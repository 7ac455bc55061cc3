/*
 * Log entry for one synchronization run of a company, counting the records it created, updated and
 * deleted.
 */
using HubSpotIntegration.Contracts.Enums;
using System;

namespace HubSpotIntegration.Contracts.DTOs
{
    public class SynchronizationLogDTO
    {
        public int Id { get; set; }
        public int CompanyId { get; set; }
        /// <summary>
        /// The counts are plain ints that default to zero.
        /// </summary>
        public int CreatedAmount { get; set; }
        public int UpdatedAmount { get; set; }
        public int DeletedAmount { get; set; }
        public DateTime Created { get; set; }
    }
}
