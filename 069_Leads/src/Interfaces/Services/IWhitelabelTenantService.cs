/*
 * Declares the lifecycle of a whitelabel tenant: get and delete by operator id, and create and
 * update from a full WhitelabelTenant that comes back in the response; delete returns no payload.
 */
using CommonDTO;
using Leads.Presentation;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Leads.Interfaces.Services
{
    public interface IWhitelabelTenantService
    {
        Task<ResponseDTO<WhitelabelTenant>> GetWhitelabelTenant(int wlOperatorId);
        Task<ResponseDTO<WhitelabelTenant>> CreateWhitelabelTenant(WhitelabelTenant whitelabelTenant);
        Task<ResponseDTO<WhitelabelTenant>> UpdateWhitelabelTenant(WhitelabelTenant whitelabelTenant);
        Task<ResponseDTO> DeleteWhitelabelTenant(int wlOperatorId);
    }
}
