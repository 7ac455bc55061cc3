/*
 * Holds the same company id and tenant id pair as CompanyTenantDTO.
 */
namespace TeamsPresence.Contracts.DTOs
{
    public class GenerateUrlRequestDTO
    {
        public int CompanyId { get; set; }
        public string TenantId { get; set; }
    }
}
