/*
 * Calls the identity service's IdentityClient endpoints to list, create, update and delete client
 * service allowances. All requests share the injected HttpClient. The base address comes from the
 * IdentityURL configuration entry, read once in the constructor. Every method turns a non-success
 * status into an ApiException carrying the reason phrase and the numeric HTTP status code, instead
 * of returning null.
 */
using IdentityService.DTO;
using IdentityWPF.Repositories.Interfaces;
using Microsoft.Extensions.Configuration;
using RoleSystem;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace IdentityWPF.Repositories
{
    public class ClientSecretAllowanceRepository: IClientSecretAllowanceRepository
    {
        private readonly HttpClient client;
        private readonly string url;

        public ClientSecretAllowanceRepository(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            // Read once here. A missing entry yields null, and the endpoint paths are then
            // appended to an empty prefix.
            this.url = configuration["IdentityURL"];
        }

        public async Task<ClientServiceAllowanceDTO> CreateClientServiceAllowances(ClientServiceAllowanceDTO clientServiceAllowanceDTO)
        {
            // Serializes with JsonSerializer defaults, so property names go out as declared on the
            // DTO, then sends the UTF-8 bytes labelled application/json.
            var myContent = JsonSerializer.Serialize(clientServiceAllowanceDTO);
            var buffer = Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            // On success the DTO returned by the service is handed back, not the argument that was
            // sent.
            HttpResponseMessage response = await client.PostAsync(url + "/api/IdentityClient/PostClientSecret", byteContent);

            if (response.IsSuccessStatusCode)
            {
                return await readresponseContent(response);
            }
            else
            {
                throw new ApiException($"Problem creating clientsecrets: {response.ReasonPhrase}")
                {
                    StatusCode = (int)response.StatusCode
                };
            }
        }

        public async Task DeleteClientService(int ID)
        {
            // The id travels in the path. A success status completes the task with nothing to
            // return; any other status throws.
            HttpResponseMessage response = await client.DeleteAsync($"{url}/api/IdentityClient/DeleteClientSecret/{ID}");

            if (response.IsSuccessStatusCode)
            {

            }
            else
            {
                throw new ApiException($"Problem Deleting clientsecrets: {response.ReasonPhrase}")
                {
                    StatusCode = (int)response.StatusCode
                };
            }
        }

        public async Task<List<ClientServiceAllowanceDTO>> GetClientServiceAllowances()
        {
            HttpResponseMessage response = await client.GetAsync(url + "/api/IdentityClient/GetClientSecrets");

            if (response.IsSuccessStatusCode)
            {
                // ReadFromJsonAsync applies web JSON defaults, so response property names match
                // the DTO case-insensitively.
                return await response.Content.ReadFromJsonAsync<List<ClientServiceAllowanceDTO>>();
            }
            else
            {
                throw new ApiException($"Problem getting clientsecrets: {response.ReasonPhrase}")
                {
                    StatusCode = (int)response.StatusCode
                };
            }
        }

        public async Task<ClientServiceAllowanceDTO> UpdateClientServiceAllowances(ClientServiceAllowanceDTO clientServiceAllowanceDTO)
        {
            var myContent = JsonSerializer.Serialize(clientServiceAllowanceDTO);
            var buffer = Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            // Builds the body the same way as create and sends it with PUT to EditClientSecret,
            // returning the service's copy on success.
            HttpResponseMessage response = await client.PutAsync(url + "/api/IdentityClient/EditClientSecret", byteContent);

            if (response.IsSuccessStatusCode)
            {
                return await readresponseContent(response);
            }
            else
            {
                throw new ApiException($"Problem creating clientsecrets: {response.ReasonPhrase}")
                {
                    StatusCode = (int)response.StatusCode
                };
            }
        }

        /// <summary>
        /// Shared by create and update to turn a success body into a single DTO.
        /// </summary>
        private async Task<ClientServiceAllowanceDTO> readresponseContent(HttpResponseMessage response)
        {
            return await response.Content.ReadFromJsonAsync<ClientServiceAllowanceDTO>();
        }
    }
}
