/*
 * Reads, creates, updates and deletes the white-label tenant of an operator through the tenant
 * client. Create and update map the presentation object to a WhitelabelTenantDTO before sending it
 * and map the reply back; get maps the reply only. Failed calls return the client's errors
 * unchanged, and delete passes the client's response through as is.
 */
using ApiClients.LeadAPI.Interfaces;
using AutoMapper;
using CommonDTO;
using Leads.Interfaces.Services;
using Leads.Presentation;
using System.Threading.Tasks;

namespace Leads.Services
{
    public class WhitelabelTenantService : IWhitelabelTenantService
    {
        private readonly IWhitelabelTenantClient client;
        private readonly IMapper mapper;

        public WhitelabelTenantService(IWhitelabelTenantClient client, IMapper mapper)
        {
            this.client = client;
            this.mapper = mapper;
        }

        public async Task<ResponseDTO<WhitelabelTenant>> GetWhitelabelTenant(int wlOperatorId)
        {
            // The tenant is looked up by the operator id alone and returned as a single object.
            var response = await client.GetWhitelabelTenant(wlOperatorId);

            // Did the request succeed
            if (!response.Success)
            {
                return new ResponseDTO<WhitelabelTenant>(response.Errors);
            }

            // Return the response
            return new ResponseDTO<WhitelabelTenant>(mapper.Map<WhitelabelTenant>(response.Data));
        }

        public async Task<ResponseDTO<WhitelabelTenant>> CreateWhitelabelTenant(WhitelabelTenant whitelabelTenant)
        {
            // The reply is mapped back, so the caller gets the tenant as the server returned it
            // rather than the object passed in.
            var response = await client.CreateWhitelabelTenant(mapper.Map <LeadSystem.Contracts.DTOs.WhitelabelTenantDTO>(whitelabelTenant));

            // Did the request succeed
            if (!response.Success)
            {
                return new ResponseDTO<WhitelabelTenant>(response.Errors);
            }

            // Return the response
            return new ResponseDTO<WhitelabelTenant>(mapper.Map<WhitelabelTenant>(response.Data));
        }

        public async Task<ResponseDTO<WhitelabelTenant>> UpdateWhitelabelTenant(WhitelabelTenant whitelabelTenant)
        {
            // Update follows the same pattern as create: the presentation object is mapped out,
            // and the server's reply is mapped back in.
            var response = await client.UpdateWhitelabelTenant(mapper.Map<LeadSystem.Contracts.DTOs.WhitelabelTenantDTO>(whitelabelTenant));

            // Did the request succeed
            if (!response.Success)
            {
                return new ResponseDTO<WhitelabelTenant>(response.Errors);
            }

            // Return the response
            return new ResponseDTO<WhitelabelTenant>(mapper.Map<WhitelabelTenant>(response.Data));
        }


        public async Task<ResponseDTO> DeleteWhitelabelTenant(int wlOperatorId)
        {
            // Nothing is mapped, so success and errors come straight from the client.
            var response = await client.DeleteWhitelabelTenant(wlOperatorId);

            // Return the response
            return response;
        }
    }
}
