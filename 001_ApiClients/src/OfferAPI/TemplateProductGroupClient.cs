/*
 * Calls the offers service's TemplateProductGroups routes for a white-label operator id, to list,
 * create, update and delete groups through the injected HttpClient. All five methods share one
 * pattern: send the request, turn a 401 or 403 into a ResponseDTO holding an ErrorDTO with that
 * status code, and otherwise deserialize the body. Any other status, such as 404 or 500, is still
 * read from the body, so it must deserialize into the expected ResponseDTO shape.
 */
using CommonDTO;
using Microsoft.Extensions.Configuration;
using OfferSystem.Contracts.DTOs;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using ApiClients.OfferAPI.Interfaces;

namespace ApiClients.OfferAPI
{
    public class TemplateProductGroupClient : ITemplateProductGroupClient
    {
        private readonly HttpClient client;
        /// <summary>
        /// Holds the gateway address with "/offers" appended; each route adds
        /// "/v1/TemplateProductGroups/..." after it.
        /// </summary>
        private readonly string baseUrl;

        public TemplateProductGroupClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            // If "jalvanoGatewayUrl" is missing, the indexer yields null and concatenation gives
            // a base of just "/offers", so every request becomes a relative URL that only works if
            // the HttpClient has a BaseAddress.
            this.baseUrl = configuration["jalvanoGatewayUrl"] + "/offers";
        }

        public async Task<ResponseDTO<List<TemplateProductGroupDTO>>> GetTemplateProductGroups(int wlOperatorId)
        {
            // Lists groups for the whole operator. The overload below narrows the path with a
            // template id, for example ".../TemplateProductGroups/3/7".
            var response = await client.GetAsync($"{baseUrl}/v1/TemplateProductGroups/{wlOperatorId}");
            // Authorization failures are answered locally, with the numeric status copied into the
            // ErrorDTO, and the body is not read at all in that case.
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<List<TemplateProductGroupDTO>>(new ErrorDTO((int)response.StatusCode, "No access to get template product groups endpoint"));
            }
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<TemplateProductGroupDTO>>>();
        }

        public async Task<ResponseDTO<List<TemplateProductGroupDTO>>> GetTemplateProductGroups(int wlOperatorId, int templateId)
        {
            var response = await client.GetAsync($"{baseUrl}/v1/TemplateProductGroups/{wlOperatorId}/{templateId}");
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<List<TemplateProductGroupDTO>>(new ErrorDTO((int)response.StatusCode, "No access to get template product groups endpoint"));
            }
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<TemplateProductGroupDTO>>>();
        }

        public async Task<ResponseDTO<TemplateProductGroupDTO>> CreateTemplateProductGroup(int wlOperatorId, TemplateProductGroupDTO dto)
        {
            // PostAsJsonAsync serializes dto with web defaults, so property names go out in
            // camelCase.
            var response = await client.PostAsJsonAsync($"{baseUrl}/v1/TemplateProductGroups/{wlOperatorId}", dto);
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<TemplateProductGroupDTO>(new ErrorDTO((int)response.StatusCode, "No access to create template product groups endpoint"));
            }
            return await response.Content.ReadFromJsonAsync<ResponseDTO<TemplateProductGroupDTO>>();
        }

        public async Task<ResponseDTO<TemplateProductGroupDTO>> UpdateTemplateProductGroup(int wlOperatorId, TemplateProductGroupDTO dto)
        {
            // Update uses the same route as create, but with PUT. The URL holds only the operator
            // id, so the group being changed is identified by the contents of dto.
            var response = await client.PutAsJsonAsync($"{baseUrl}/v1/TemplateProductGroups/{wlOperatorId}", dto);
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<TemplateProductGroupDTO>(new ErrorDTO((int)response.StatusCode, "No access to update template product groups endpoint"));
            }
            return await response.Content.ReadFromJsonAsync<ResponseDTO<TemplateProductGroupDTO>>();
        }

        public async Task<ResponseDTO> DeleteTemplateProductGroup(int wlOperatorId, int id)
        {
            // The group id goes in the path, and the reply is the non-generic ResponseDTO, which
            // carries no data.
            var response = await client.DeleteAsync($"{baseUrl}/v1/TemplateProductGroups/{wlOperatorId}/{id}");
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO(new ErrorDTO((int)response.StatusCode, "No access to delete template product groups endpoint"));
            }
            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }
    }
}
