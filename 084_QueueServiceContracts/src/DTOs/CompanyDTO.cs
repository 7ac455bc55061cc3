/*
 * Holds three integer identifiers for a company record, with no behaviour of its own.
 */
namespace QueueService.Contracts.DTOs
{
    public class CompanyDTO
    {
        public int Id { get; set; }
        public int CompanyId { get; set; }
        public int WLOperatorId { get; set; }
    }
}
