/*
 * A plain data carrier holding three integer identifiers for a company record, with no behaviour.
 */
namespace OCHService.Contracts.DTOs
{
    public partial class CompanyDTO
    {
        public int Id { get; set; }
        public int CompanyId { get; set; }
        public int WLOperatorId { get; set; }
    }
}
