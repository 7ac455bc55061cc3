/*
 * Holds per-company display and report flags with audit fields; unlike most DTOs here, its
 * properties are not virtual.
 */
using System;

namespace CustomerContracts.Contracts.DTOs
{
    public class CompanyConfigurationDTO
    {
        public int CompanyId { get; set; }

        public bool ShowContractDetails { get; set; }

        public bool AttachOverDraftReport { get; set; }
        public DateTime Created { get; set; }

        public string CreatedUser { get; set; }

        public DateTime LastEdit { get; set; }

        public string LastEditUser { get; set; }
    }
}
