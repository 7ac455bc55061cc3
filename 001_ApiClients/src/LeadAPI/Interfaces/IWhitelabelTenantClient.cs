/*
 * Declares asynchronous create, read, update and delete of a tenant record: reads and deletes are
 * keyed by wlOperatorId, while writes take the whole WhitelabelTenantDTO.
 */
using CommonDTO;
using LeadSystem.Contracts.DTOs;
using System.Threading.Tasks;

namespace ApiClients.LeadAPI.Interfaces
{
	public interface IWhitelabelTenantClient
	{
		Task<ResponseDTO<WhitelabelTenantDTO>> GetWhitelabelTenant(int wlOperatorId);
		Task<ResponseDTO<WhitelabelTenantDTO>> CreateWhitelabelTenant(WhitelabelTenantDTO whitelabelTenant);
		Task<ResponseDTO<WhitelabelTenantDTO>> UpdateWhitelabelTenant(WhitelabelTenantDTO whitelabelTenant);
		Task<ResponseDTO> DeleteWhitelabelTenant(int wlOperatorId);
	}
}
