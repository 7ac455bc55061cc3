/*
 * Wraps the gateway's CloudFactory token routes for one operator id. Get, create, update and
 * delete all target the same route and differ only in HTTP verb, plus a JSON body for create and
 * update. Each method sends one request on the injected HttpClient. A 401 or 403 becomes an error
 * envelope built locally, and any other response has its body deserialized as the envelope the
 * gateway sent.
 */
using ApiClients.CloudFactoryAPI.Interfaces;
using CloudFactorySystem.Contracts.DTOs;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace ApiClients.CloudFactoryAPI
{
    public class CloudFactoryTokenClient : ICloudFactoryTokenClient
    {
        /// <summary>
        /// Supplied by the caller and reused for every request; nothing in this class disposes it.
        /// </summary>
        private readonly HttpClient client;
        private readonly string apiUrl;

        public CloudFactoryTokenClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            // Base for every route, built once. With gateway value G and operator 7 the token
            // route becomes G/integrations/cloudfactory/v1/CloudFactoryTokens/7. If the key is
            // absent, the indexer gives null and only the relative path remains.
            apiUrl = configuration["jalvanoGatewayUrl"] + "/integrations/cloudfactory";
        }

        public async Task<ResponseDTO<CloudFactoryTokenDTO>> GetCloudFactoryToken(int wlOperatorId)
        {
            var response = await client.GetAsync($"{apiUrl}/v1/CloudFactoryTokens/{wlOperatorId}");

            // Only these two statuses are handled here. Any other status, success or failure,
            // falls through, and its body is read as a ResponseDTO, so whatever JSON the gateway
            // returned reaches the caller.
            if (response.StatusCode == HttpStatusCode.Forbidden || response.StatusCode == HttpStatusCode.Unauthorized)
            {
                // The cast keeps the numeric status, 403 or 401, in the ErrorDTO. The response
                // body is not read on this path.
                return new ResponseDTO<CloudFactoryTokenDTO>(new ErrorDTO((int)response.StatusCode, "No access to get cloud factory token"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<CloudFactoryTokenDTO>>();
        }

        public async Task<ResponseDTO<CloudFactoryTokenDTO>> CreateCloudFactoryToken(int wlOperatorId, CloudFactoryTokenDTO cloudFactoryToken)
        {
            // POST and PUT reuse the GET route for the operator; the token travels only as the
            // serialized body.
            var response = await client.PostAsJsonAsync($"{apiUrl}/v1/CloudFactoryTokens/{wlOperatorId}", cloudFactoryToken);

            if (response.StatusCode == HttpStatusCode.Forbidden || response.StatusCode == HttpStatusCode.Unauthorized)
            {
                return new ResponseDTO<CloudFactoryTokenDTO>(new ErrorDTO((int)response.StatusCode, "No access to create cloud factory token"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<CloudFactoryTokenDTO>>();
        }

        public async Task<ResponseDTO<CloudFactoryTokenDTO>> UpdateCloudFactoryToken(int wlOperatorId, CloudFactoryTokenDTO cloudFactoryToken)
        {
            var response = await client.PutAsJsonAsync($"{apiUrl}/v1/CloudFactoryTokens/{wlOperatorId}", cloudFactoryToken);

            if (response.StatusCode == HttpStatusCode.Forbidden || response.StatusCode == HttpStatusCode.Unauthorized)
            {
                return new ResponseDTO<CloudFactoryTokenDTO>(new ErrorDTO((int)response.StatusCode, "No access to update cloud factory token"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<CloudFactoryTokenDTO>>();
        }

        public async Task<ResponseDTO> DeleteCloudFactoryToken(int wlOperatorId)
        {
            // Delete has no payload type, so both branches return the non-generic ResponseDTO.
            var response = await client.DeleteAsync($"{apiUrl}/v1/CloudFactoryTokens/{wlOperatorId}");

            if (response.StatusCode == HttpStatusCode.Forbidden || response.StatusCode == HttpStatusCode.Unauthorized)
            {
                return new ResponseDTO(new ErrorDTO((int)response.StatusCode, "No access to delete cloud factory token"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }
    }
}
