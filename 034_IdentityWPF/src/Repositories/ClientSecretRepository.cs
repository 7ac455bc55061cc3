/*
 * Performs create, read, update and delete calls against the identity service's ClientSecrets
 * endpoints, using the injected HttpClient and the IdentityURL base address. The same list route
 * returns either full ClientSecretDTO records or ClientSecretSimpleDTO records, depending on the
 * showSimple query flag. Non-success status codes come back as null, or as false for delete,
 * rather than as exceptions.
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
    public class ClientSecretRepository : IClientSecretRepository
    {
        private readonly HttpClient client;
        private readonly string apiUrl;

        public ClientSecretRepository(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            this.apiUrl = configuration["IdentityURL"];
        }

        public async Task<List<ClientSecretDTO>> GetClientSecrets()
        {
            // showSimple=false asks the list route for full records.
            HttpResponseMessage response = await client.GetAsync($"{apiUrl}/api/ClientSecrets?showSimple=false");

            if (!response.IsSuccessStatusCode)
            {
                return null;
            }

            return await response.Content.ReadFromJsonAsync<List<ClientSecretDTO>>();
        }

        public async Task<List<ClientSecretSimpleDTO>> GetClientSecretsSimple()
        {
            // The status code is not checked here; the body is parsed as the simple list whatever
            // status comes back.
            HttpResponseMessage response = await client.GetAsync($"{apiUrl}/api/ClientSecrets?showSimple=true");

            return await response.Content.ReadFromJsonAsync<List<ClientSecretSimpleDTO>>();
        }

        public async Task<ClientSecretDTO> GetClientSecret(int id)
        {
            // Any non-success status returns null, so the return value cannot tell a missing id
            // apart from other failures.
            HttpResponseMessage response = await client.GetAsync($"{apiUrl}/api/ClientSecrets/{id}");

            if (!response.IsSuccessStatusCode)
            {
                return null;
            }

            return await response.Content.ReadFromJsonAsync<ClientSecretDTO>();
        }

        public async Task<ClientSecretDTO> CreateClientSecret(ClientSecretDTO clientSecret)
        {
            // The body is serialized with default JsonSerializer options and wrapped as UTF-8
            // application/json content.
            var myContent = JsonSerializer.Serialize(clientSecret);
            var buffer = Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            HttpResponseMessage response = await client.PostAsync(apiUrl + "/api/ClientSecrets", byteContent);

            if (!response.IsSuccessStatusCode)
            {
                return null;
            }

            return await response.Content.ReadFromJsonAsync<ClientSecretDTO>();
        }

        public async Task<ClientSecretDTO> UpdateClientSecret(ClientSecretDTO clientSecret)
        {
            var myContent = JsonSerializer.Serialize(clientSecret);
            var buffer = Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            // PUT targets the collection route, so the secret's id travels only inside the
            // serialized DTO.
            HttpResponseMessage response = await client.PutAsync(apiUrl + "/api/ClientSecrets", byteContent);

            if (!response.IsSuccessStatusCode)
            {
                return null;
            }

            return await response.Content.ReadFromJsonAsync<ClientSecretDTO>();
        }

        public async Task<bool> DeleteClientSecret(int id)
        {
            // Returns true for any success status and false otherwise; nothing is read from the
            // body.
            HttpResponseMessage response = await client.DeleteAsync($"{apiUrl}/api/ClientSecrets/{id}");

            if (!response.IsSuccessStatusCode)
            {
                return false;
            }

            return true;
        }
    }
}
