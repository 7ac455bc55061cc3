/*
 * Holds per-operator contract display settings, a detail flag and two string templates, with audit
 * fields; like CompanyConfigurationDTO, its properties are not virtual.
 */
using System;

namespace CustomerContracts.Contracts.DTOs
{
    public class WhitelabelConfigurationDTO
    {
        public int WLOperatorId { get; set; }

        public bool ShowContractDetails { get; set; }

        public string ContractTextTemplate { get; set; }

        public string ContractDetailLineTemplate { get; set; }
        public DateTime Created { get; set; }

        public string CreatedUser { get; set; }

        public DateTime LastEdit { get; set; }

        public string LastEditUser { get; set; }

    }
}
