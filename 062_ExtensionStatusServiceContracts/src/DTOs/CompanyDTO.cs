/*
 * Pairs a company id with its operator id; both are non-nullable ints.
 */
namespace ExtensionStatusService.Contracts.DTOs
{
    public class CompanyDTO
    {
        public int CompanyId { get; set; }

        public int WLOperatorId { get; set; }
    }
}
