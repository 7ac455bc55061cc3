/*
 * Holds a company record's two integer ids, an operator id and an active flag, with no behaviour.
 */
namespace DDIService.Contracts.DTOs
{
    public class CompanyDTO
    {
        public int Id { get; set; }
        public int CompanyId { get; set; }
        public int WLOperatorId { get; set; }
        public bool isActive { get; set; }
    }
}
