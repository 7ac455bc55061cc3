/*
 * Calls the gateway's release-webhook resource over HTTP. It lists webhooks in full or for one
 * software entry, and it creates, updates and deletes single webhooks. Every method sends one
 * request and parses the response body as a ResponseDTO envelope regardless of status code. Write
 * calls carry the webhook as a UTF-8 JSON body.
 */
using CommonDTO;
using Microsoft.Extensions.Configuration;
using ReleaseNotesWPF.Interfaces.Repositories;
using ReleaseSystem.Contracts.DTOs;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace ReleaseNotesWPF.Repositories
{
    public class ReleaseWebhookRepository : IReleaseWebhookRepository
    {
        private readonly HttpClient client;
        private readonly string apiUrl;

        #region constructor

        public ReleaseWebhookRepository(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            // The same gateway key as the other repositories; only the resource segment differs. A
            // missing key leaves the URL relative.
            this.apiUrl = $"{configuration["jalvanoGatewayUrl"]}/releases/v1/ReleaseWebhooks";
        }
        #endregion

        #region public methods
        public async Task<ResponseDTO<List<ReleaseWebhookDTO>>> GetReleaseWebhooks()
        {
            var response = await client.GetAsync($"{apiUrl}");
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<ReleaseWebhookDTO>>>();
        }
        /// <summary>
        /// The server filters by software; the overload above returns every webhook.
        /// </summary>
        public async Task<ResponseDTO<List<ReleaseWebhookDTO>>> GetReleaseWebhooks(int softwareId)
        {
            var response = await client.GetAsync($"{apiUrl}/{softwareId}");
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<ReleaseWebhookDTO>>>();
        }

        public async Task<ResponseDTO<ReleaseWebhookDTO>> CreateReleaseWebhook(ReleaseWebhookDTO releaseWebhook)
        {
            // Serialised with default System.Text.Json options and sent as raw bytes, with the
            // media type set by hand.
            var json = JsonSerializer.Serialize(releaseWebhook);
            byte[] buffer = Encoding.UTF8.GetBytes(json);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            var response = await client.PostAsync($"{apiUrl}", byteContent);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<ReleaseWebhookDTO>>();
        }

        public async Task<ResponseDTO<ReleaseWebhookDTO>> UpdateReleaseWebhook(ReleaseWebhookDTO releaseWebhook)
        {
            var json = JsonSerializer.Serialize(releaseWebhook);
            byte[] buffer = Encoding.UTF8.GetBytes(json);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            // Both POST and PUT target the base URL; which webhook to update is known only from
            // the body.
            var response = await client.PutAsync($"{apiUrl}", byteContent);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<ReleaseWebhookDTO>>();
        }

        public async Task<ResponseDTO> DeleteReleaseWebhook(int id)
        {
            // Deleted by id alone, unlike release notes, which also need the software id in the
            // path.
            var response = await client.DeleteAsync($"{apiUrl}/{id}");
            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }
        #endregion
    }
}
