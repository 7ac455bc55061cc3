/*
 * Gives create, read, update and delete access to the offers service's TemplateTypes routes, each
 * scoped by a white-label operator id in the path. Every method sends one request and maps a 401
 * or 403 to a ResponseDTO wrapping an ErrorDTO with that status code. Otherwise it deserializes
 * the body into the ResponseDTO type it returns. Get-one and delete add the type id after the
 * operator id. Create and update share the bare operator route and send the TemplateTypeDTO as
 * camelCase JSON.
 */
using ApiClients.OfferAPI.Interfaces;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using OfferSystem.Contracts.DTOs;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace ApiClients.OfferAPI
{
    public class TemplateTypeClient : ITemplateTypeClient
    {
        private readonly HttpClient client;
        /// <summary>
        /// This is the gateway address plus "/offers"; routes append "/v1/TemplateTypes/...".
        /// </summary>
        private readonly string baseUrl;

        public TemplateTypeClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            // A missing "jalvanoGatewayUrl" leaves the base as "/offers", so requests resolve
            // only against the HttpClient's BaseAddress.
            this.baseUrl = configuration["jalvanoGatewayUrl"] + "/offers";
        }
        public async Task<ResponseDTO<List<TemplateTypeDTO>>> GetTemplateTypes(int wlOperatorId)
        {
            var response = await client.GetAsync($"{baseUrl}/v1/TemplateTypes/{wlOperatorId}");
            // Only these two codes are handled here. Any other failing status still goes on to
            // deserialization.
            if(response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<List<TemplateTypeDTO>>(new ErrorDTO((int)response.StatusCode, "No access to get template types"));
            }
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<TemplateTypeDTO>>>();
        }

        public async Task<ResponseDTO<TemplateTypeDTO>> GetTemplateType(int wlOperatorId, int id)
        {
            // For operator 3 and id 12, the path ends in "/v1/TemplateTypes/3/12".
            var response = await client.GetAsync($"{baseUrl}/v1/TemplateTypes/{wlOperatorId}/{id}");
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<TemplateTypeDTO>(new ErrorDTO((int)response.StatusCode, "No access to get template types"));
            }
            return await response.Content.ReadFromJsonAsync<ResponseDTO<TemplateTypeDTO>>();
        }

        public async Task<ResponseDTO<TemplateTypeDTO>> CreateTemplateType(int wlOperatorId, TemplateTypeDTO templateType)
        {
            var response = await client.PostAsJsonAsync($"{baseUrl}/v1/TemplateTypes/{wlOperatorId}", templateType);
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<TemplateTypeDTO>(new ErrorDTO((int)response.StatusCode, "No access to create template types"));
            }
            return await response.Content.ReadFromJsonAsync<ResponseDTO<TemplateTypeDTO>>();
        }

        public async Task<ResponseDTO<TemplateTypeDTO>> UpdateTemplateType(int wlOperatorId, TemplateTypeDTO templateType)
        {
            // This is a PUT to the same route as create, so the type being changed is identified
            // only by the contents of templateType.
            var response = await client.PutAsJsonAsync($"{baseUrl}/v1/TemplateTypes/{wlOperatorId}", templateType);
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<TemplateTypeDTO>(new ErrorDTO((int)response.StatusCode, "No access to update template types"));
            }
            return await response.Content.ReadFromJsonAsync<ResponseDTO<TemplateTypeDTO>>();
        }

        public async Task<ResponseDTO> DeleteTemplateType(int wlOperatorId, int id)
        {
            var response = await client.DeleteAsync($"{baseUrl}/v1/TemplateTypes/{wlOperatorId}/{id}");
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO(new ErrorDTO((int)response.StatusCode, "No access to delete template types"));
            }
            // Delete returns the non-generic ResponseDTO, so success carries no data.
            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }
    }
}
