/*
 * Holds per-operator settings: a ShowContractDetails flag and text templates for the contract text
 * and for each detail line.
 */
namespace ContractRating.Contracts.DTOs
{
    public class WhitelabelConfigurationDTO
    {
        public int WLOperatorId { get; set; }

        public bool ShowContractDetails { get; set; }

        public string ContractTextTemplate { get; set; }

        public string ContractDetailLineTemplate { get; set; }
    }
}
