/*
 * Carries a company's id, its WLOperatorId and an optional server id.
 */
namespace CallControllerService.Contracts.DTOs
{
    public class CompanyDTO
    {
        public int CompanyId { get; set; }
        public int WLOperatorId { get; set; }
        public int? ServerId { get; set; }
    }
}
