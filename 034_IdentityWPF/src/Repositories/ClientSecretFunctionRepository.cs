/*
 * Wraps the ClientSecretFunctions endpoints of the identity service, which hold the function links
 * of client secrets. Reads are addressed by client secret id and optionally a link id. Writes send
 * the DTO as a JSON body, and delete needs only the link id. An HTTP error status is not thrown:
 * reads, create and update return null and delete returns false, so callers must check for those
 * values.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using IdentityService.DTO;
using IdentityWPF.Repositories.Interfaces;
using Microsoft.Extensions.Configuration;

namespace IdentityWPF.Repositories
{
    public class ClientSecretFunctionRepository : IClientSecretFunctionRepository
    {
        private readonly HttpClient client;
        private readonly string apiUrl;

        public ClientSecretFunctionRepository(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            // Every route below is appended to this IdentityURL base address.
            this.apiUrl = configuration["IdentityURL"];
        }

        public async Task<List<ClientSecretFunctionDTO>> GetClientSecretFunctions(int clientSecretId)
        {
            // Lists the function links of one client secret. The body is read only for a success
            // status code.
            HttpResponseMessage response = await client.GetAsync($"{apiUrl}/api/ClientSecretFunctions/{clientSecretId}");
            if (!response.IsSuccessStatusCode)
            {
                return null;
            }

            return await response.Content.ReadFromJsonAsync<List<ClientSecretFunctionDTO>>();
        }

        public async Task<ClientSecretFunctionDTO> GetClientSecretFunction(int clientSecretId, int id)
        {
            // Both ids go in the path, client secret first. Example: secret 3 and link 7 request
            // .../api/ClientSecretFunctions/3/7.
            HttpResponseMessage response = await client.GetAsync($"{apiUrl}/api/ClientSecretFunctions/{clientSecretId}/{id}");
            if (!response.IsSuccessStatusCode)
            {
                return null;
            }

            return await response.Content.ReadFromJsonAsync<ClientSecretFunctionDTO>();
        }

        public async Task<ClientSecretFunctionDTO> CreateClientSecretFunction(ClientSecretFunctionDTO clientSecret)
        {
            // JSON is built with default serializer options, encoded as UTF-8 with an
            // application/json content type, and POSTed to the collection route. The returned body
            // is the created link as the service reports it.
            var myContent = JsonSerializer.Serialize(clientSecret);
            var buffer = Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            HttpResponseMessage response = await client.PostAsync(apiUrl + "/api/ClientSecretFunctions", byteContent);
            if (!response.IsSuccessStatusCode)
            {
                return null;
            }

            return await response.Content.ReadFromJsonAsync<ClientSecretFunctionDTO>();
        }

        public async Task<ClientSecretFunctionDTO> UpdateClientSecretFunction(ClientSecretFunctionDTO clientSecret)
        {
            var myContent = JsonSerializer.Serialize(clientSecret);
            var buffer = Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            // PUT goes to the collection route with no id in the path, so the link's identity can
            // travel only inside the serialized DTO.
            HttpResponseMessage response = await client.PutAsync(apiUrl + "/api/ClientSecretFunctions", byteContent);
            if (!response.IsSuccessStatusCode)
            {
                return null;
            }

            return await response.Content.ReadFromJsonAsync<ClientSecretFunctionDTO>();
        }

        public async Task<bool> DeleteClientSecretFunction(int id)
        {
            // Only the status code is inspected; the response body is never read.
            HttpResponseMessage response = await client.DeleteAsync($"{apiUrl}/api/ClientSecretFunctions/{id}");
            if (!response.IsSuccessStatusCode)
            {
                return false;
            }

            return true;
        }
    }
}
