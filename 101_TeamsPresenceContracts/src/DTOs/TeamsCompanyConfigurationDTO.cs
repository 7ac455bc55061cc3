/*
 * Holds a company's synchronization direction, with audit fields for creation and last edit.
 */
using System;
using TeamsPresence.Contracts.Enums;

namespace TeamsPresence.Contracts.DTOs
{
    public class TeamsCompanyConfigurationDTO
    {
        public int Id { get; set; }
        public int CompanyId { get; set; }
        /// <summary>
        /// Defaults to PBX_TO_TEAMS, the zero member, when not set.
        /// </summary>
        public SynchronizationType SynchronizationType { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
