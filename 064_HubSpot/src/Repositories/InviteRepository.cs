using CommonDTO;
using HubSpot.Extensions;
using HubSpot.Interfaces.Repositories;
using HubSpotIntegration.Contracts.DTOs;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace HubSpot.Repositories
{
    /// <summary>
    /// Gateway calls for a company's invites, at X/HubSpot/v1/Invites/{companyId}: GET lists them,
    /// POST asks for a new one.
    /// </summary>
    public class InviteRepository : IInviteRepository
    {
        private readonly HttpClient client;
        private readonly string apiUrl;

        public InviteRepository(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            this.apiUrl = configuration["ipofficeGatewayUrl"] + "/HubSpot";
        }

        public async Task<ResponseDTO<List<InviteStateDTO>>> GetInvites(int companyId)
        {
            var response = await client.GetAsync(string.Format("{0}/v1/Invites/{1}", apiUrl, companyId));
            return await response.Content.GetResponse<List<InviteStateDTO>>();
        }

        public async Task<ResponseDTO<InviteStateDTO>> CreateInvite(int companyId)
        {
            // The request carries no body; the company id in the path is the only input.
            var request = new HttpRequestMessage(HttpMethod.Post, string.Format("{0}/v1/Invites/{1}", apiUrl, companyId));
            var response = await client.SendAsync(request);

            return await response.Content.GetResponse<InviteStateDTO>();
        }
    }
}
