using CommonDTO;
using System.Threading.Tasks;
using TeamsPresence.Contracts.DTOs;

namespace ApiClients.TeamsPresenceAPI
{
    /// <summary>
    /// Links a company to its Microsoft tenant for Teams presence.
    /// </summary>
    public interface ICompanyTenantClient
    {
        Task<ResponseDTO<CompanyTenantDTO>> GetTenant(int companyId);
        Task<ResponseDTO<string>> GenerateAuthenticationUrl(int companyId, string tenantId);
        Task<ResponseDTO> RemoveTenant(int companyId);
        Task<ResponseDTO<CompanyTenantDTO>> SaveTenant(CompanyTenantDTO companyTenant);
    }
}
