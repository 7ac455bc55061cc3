/*
 * Manages the single white-label configuration of one operator on the "ContractsUrl" service. All
 * four operations use the same path, WLConfigs/{wlOperatorId}, and differ only in HTTP method.
 * Create and update carry the configuration as a JSON body. Every reply is parsed as a ResponseDTO
 * without checking the status code.
 */
using CommonDTO;

using CustomerContracts.Contracts.DTOs;
using CustomerContracts.Interfaces.Repositories;

using Microsoft.Extensions.Configuration;

using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace CustomerContracts.Repositories
{
    public class WhitelabelConfigurationRepository : IWhitelabelConfigurationRepository
    {
        private readonly HttpClient client;
        private readonly string? apiUrl;

        public WhitelabelConfigurationRepository(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            apiUrl = configuration["ContractsUrl"];
        }

        public async Task<ResponseDTO<WhitelabelConfigurationDTO>> GetWhitelabelConfiguration(int wlOperatorId)
        {
            // For example, wlOperatorId 12 requests "{apiUrl}WLConfigs/12". If apiUrl is null, the
            // path becomes relative.
            var response = await client.GetAsync(string.Format("{0}WLConfigs/{1}", apiUrl, wlOperatorId));
            return await response.Content.ReadFromJsonAsync<ResponseDTO<WhitelabelConfigurationDTO>>();
        }

        public async Task<ResponseDTO<WhitelabelConfigurationDTO>> CreateWhitelabelConfiguration(int wlOperatorId, WhitelabelConfigurationDTO whitelabelConfiguration)
        {
            // Default JsonSerializer options write PascalCase names, while the reply is read with
            // web defaults.
            var myContent = JsonSerializer.Serialize(whitelabelConfiguration);
            var buffer = Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            // The operator id is sent both in the path and, if the DTO contains it, in the body.
            var response = await client.PostAsync(string.Format("{0}WLConfigs/{1}", apiUrl, wlOperatorId), byteContent);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<WhitelabelConfigurationDTO>>();
        }

        public async Task<ResponseDTO<WhitelabelConfigurationDTO>> UpdateWhitelabelConfiguration(int wlOperatorId, WhitelabelConfigurationDTO whitelabelConfiguration)
        {
            var myContent = JsonSerializer.Serialize(whitelabelConfiguration);
            var buffer = Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            // Update is the same request as create, with PUT in place of POST.
            var response = await client.PutAsync(string.Format("{0}WLConfigs/{1}", apiUrl, wlOperatorId), byteContent);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<WhitelabelConfigurationDTO>>();
        }

        public async Task<ResponseDTO> DeleteWhitelabelConfiguration(int wlOperatorId)
        {
            var response = await client.DeleteAsync(string.Format("{0}WLConfigs/{1}", apiUrl, wlOperatorId));
            // Delete has no payload, so the reply parses into a plain ResponseDTO.
            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }
    }
}
