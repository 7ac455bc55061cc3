/*
 * Wraps the gateway's software resource in one async method per CRUD operation. Each call sends a
 * single request through the shared HttpClient and deserialises the reply into a ResponseDTO, so a
 * failed call reports its errors through the envelope rather than through the HTTP status. Create
 * and update serialise the DTO to UTF-8 JSON.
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
    public class SoftwareRepository : ISoftwareRepository
    {
        private readonly HttpClient client;
        private readonly string apiUrl;

        #region constructor

        public SoftwareRepository(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            // The base address comes from configuration key jalvanoGatewayUrl.
            this.apiUrl = $"{configuration["jalvanoGatewayUrl"]}/releases/v1/Softwares";
        }
        #endregion

        #region public methods
        public async Task<ResponseDTO<List<SoftwareDTO>>> GetSoftwares()
        {
            var response = await client.GetAsync($"{apiUrl}");
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<SoftwareDTO>>>();
        }

        /// <summary>
        /// The id is the only path segment, so the route has the same shape as DeleteSoftware and
        /// differs only by the HTTP verb.
        /// </summary>
        public async Task<ResponseDTO<SoftwareDTO>> GetSoftware(int id)
        {
            var response = await client.GetAsync($"{apiUrl}/{id}");
            return await response.Content.ReadFromJsonAsync<ResponseDTO<SoftwareDTO>>();
        }

        /// <summary>
        /// JSON is built by hand with default serializer options; the explicit content type tells
        /// the server to bind the body as JSON.
        /// </summary>
        public async Task<ResponseDTO<SoftwareDTO>> CreateSoftware(SoftwareDTO software)
        {
            var json = JsonSerializer.Serialize(software);
            byte[] buffer = Encoding.UTF8.GetBytes(json);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            var response = await client.PostAsync($"{apiUrl}", byteContent);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<SoftwareDTO>>();
        }

        public async Task<ResponseDTO<SoftwareDTO>> UpdateSoftware(SoftwareDTO software)
        {
            var json = JsonSerializer.Serialize(software);
            byte[] buffer = Encoding.UTF8.GetBytes(json);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            // The update target is taken from the DTO in the body, since the URL is the bare
            // collection address.
            var response = await client.PutAsync($"{apiUrl}", byteContent);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<SoftwareDTO>>();
        }

        public async Task<ResponseDTO> DeleteSoftware(int id)
        {
            // The reply carries no data, only the envelope that reports success or errors.
            var response = await client.DeleteAsync($"{apiUrl}/{id}");
            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }
        #endregion
    }
}
