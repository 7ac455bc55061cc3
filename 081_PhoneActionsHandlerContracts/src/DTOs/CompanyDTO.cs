/*
 * Pairs a company identifier with its WLOperatorId, both plain integers.
 */
namespace PhoneActionsHandler.Contracts.DTOs
{
    public class CompanyDTO
    {
        public int CompanyId { get; set; }
        public int WLOperatorId { get; set; }
    }
}
