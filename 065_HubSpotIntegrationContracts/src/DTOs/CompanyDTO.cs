/*
 * Pairs a company number with its WL operator number, with no logic.
 */
namespace HubSpotIntegration.Contracts.DTOs
{
    public class CompanyDTO
    {
        public int CompanyId { get; set; }
        public int WLOperatorId { get; set; }
    }
}
