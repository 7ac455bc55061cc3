/*
 * Reads, creates, updates and deletes WL configurations in the number-central service through the
 * injected HttpClient. All URLs are the configured NumberCentralUrl followed directly by
 * WLConfigs. Every method maps a 401 or 403 reply to a ResponseDTO holding an ErrorDTO with that
 * status code and a fixed message. The body of any other reply is deserialized as the envelope.
 * Create and update send the config as a JSON body using PostAsJsonAsync and PutAsJsonAsync.
 */
using CommonDTO;
using Microsoft.Extensions.Configuration;
using NumberCentral.Contracts.DTO;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace ApiClients.NumberCentralAPI
{
    public class WLConfigClient : IWLConfigClient
    {
        private readonly HttpClient client;
        private readonly string numberCentralApiUrl;
        public WLConfigClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            // No slash is added before WLConfigs, so this value must end in one: a value ending in
            // /api/ gives .../api/WLConfigs.
            numberCentralApiUrl = configuration["NumberCentralUrl"];
        }
        public async Task<ResponseDTO<List<WLConfigDTO>>> GetWLConfigs()
        {
            HttpResponseMessage response = await client.GetAsync($"{numberCentralApiUrl}WLConfigs");
            // Status codes other than 401 and 403, including other errors, fall through to the
            // JSON read below.
            if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized ||
               response.StatusCode == System.Net.HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<List<WLConfigDTO>>(new ErrorDTO((int)response.StatusCode, "No access to wl configs"));
            }
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<WLConfigDTO>>>();
        }

        public async Task<ResponseDTO<WLConfigDTO>> GetWLConfig(int wlOperatorId)
        {
            // Operator id 3 gives {NumberCentralUrl}WLConfigs/3.
            HttpResponseMessage response = await client.GetAsync($"{numberCentralApiUrl}WLConfigs/{wlOperatorId}");
            if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized ||
               response.StatusCode == System.Net.HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<WLConfigDTO>(new ErrorDTO((int)response.StatusCode, "No access to wl configs"));
            }
            return await response.Content.ReadFromJsonAsync<ResponseDTO<WLConfigDTO>>();
        }

        public async Task<ResponseDTO<WLConfigDTO>> CreateWLConfig(WLConfigDTO config)
        {
            HttpResponseMessage response = await client.PostAsJsonAsync($"{numberCentralApiUrl}WLConfigs", config);
            if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized ||
               response.StatusCode == System.Net.HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<WLConfigDTO>(new ErrorDTO((int)response.StatusCode, "No access to create wl configs"));
            }
            return await response.Content.ReadFromJsonAsync<ResponseDTO<WLConfigDTO>>();
        }
            
        public async Task<ResponseDTO<WLConfigDTO>> UpdateWLConfig(WLConfigDTO config)
        {
            // Same URL as create, with PUT instead of POST. The path holds no id, so only the body
            // names the config to update.
            HttpResponseMessage response = await client.PutAsJsonAsync($"{numberCentralApiUrl}WLConfigs", config);
            if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized ||
               response.StatusCode == System.Net.HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<WLConfigDTO>(new ErrorDTO((int)response.StatusCode, "No access to update wl configs"));
            }
            return await response.Content.ReadFromJsonAsync<ResponseDTO<WLConfigDTO>>();
        }

        public async Task<ResponseDTO> DeleteWLConfig(int wlOperatorId)
        {
            // Deletes by operator id in the path and returns the bare envelope without data.
            HttpResponseMessage response = await client.DeleteAsync($"{numberCentralApiUrl}WLConfigs/{wlOperatorId}");
            if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized ||
               response.StatusCode == System.Net.HttpStatusCode.Forbidden)
            {
                return new ResponseDTO(new ErrorDTO((int)response.StatusCode, "No access to delete wl configs"));
            }
            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }
    }
}
