/*
 * Pairs a numeric company id with a string tenant id.
 */
namespace TeamsPresence.Contracts.DTOs
{
    public class CompanyTenantDTO
    {
        public int CompanyId { get; set; }
        public string TenantId { get; set; }
    }
}
