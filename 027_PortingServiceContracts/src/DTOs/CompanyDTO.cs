/*
 * Plain data carrier for a company record's three identifiers, with no behaviour.
 */
namespace PortingService.Contracts.DTOs
{
    public class CompanyDTO
    {
        public int Id { get; set; }
        public int CompanyId { get; set; }
        public int WLOperatorId { get; set; }
    }
}
