/*
 * Manages personal access tokens on the identity service: create, update, revoke, regenerate and
 * list per company. Create and update serialize the DTO by hand into a UTF-8 byte body using
 * JsonSerializer defaults, so property names keep their C# casing. Responses are read by
 * ReadFromJsonAsync with web defaults. No method checks the status code, so every response is read
 * as a ResponseDTO, and an error body in any other shape makes deserialization throw.
 */
using IdentityService.DTO;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;

namespace ApiClients.IdentityAPI
{
    public class PATClient : IPATClient
    {
        private readonly HttpClient httpClient;
        private readonly string identityURL;

        public PATClient(HttpClient httpClient, IConfiguration configuration) 
        {
            this.httpClient = httpClient;
            this.identityURL = configuration["IdentityURL"];
        }

        public async Task<ResponseDTO<string>> CreateToken(PersonalAccessTokenDTO tokenDTO)
        {
            string URI = identityURL + "/api/PAT/CreateToken";

            var json = JsonSerializer.Serialize(tokenDTO);
            var buffer = System.Text.Encoding.UTF8.GetBytes(json);
            var content = new ByteArrayContent(buffer);
            // ByteArrayContent carries no content type of its own, so JSON has to be declared
            // here.
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            var res = await httpClient.PostAsync(URI, content);
            var responseContent = await res.Content.ReadFromJsonAsync<ResponseDTO<string>>();

            return responseContent;
        }

        public async Task<ResponseDTO<PersonalAccessTokenDTO>> UpdateToken(PersonalAccessTokenDTO tokenDTO)
        {
            string URI = identityURL + "/api/PAT/UpdateToken";

            var json = JsonSerializer.Serialize(tokenDTO);
            var buffer = System.Text.Encoding.UTF8.GetBytes(json);
            var content = new ByteArrayContent(buffer);
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            var res = await httpClient.PutAsync(URI, content);
            var responseContent = await res.Content.ReadFromJsonAsync<ResponseDTO<PersonalAccessTokenDTO>>();

            return responseContent;
        }

        public async Task<ResponseDTO<bool>> RevokeToken(int tokenID)
        {
            string URI = $"{identityURL}/api/PAT/RevokeToken?tokenID={tokenID}";

            // This is a PUT with no body, and the token ID travels only in the query string.
            var res = await httpClient.PutAsync(URI, null);
            var responseContent = await res.Content.ReadFromJsonAsync<ResponseDTO<bool>>();

            return responseContent;
        }

        public async Task<ResponseDTO<string>> RegenerateToken(int tokenID, int expirationDays)
        {
            // Both values go in the query, so token 12 with 30 days gives
            // ?tokenID=12&newExpirationDays=30.
            string URI = $"{identityURL}/api/PAT/RegenerateToken?tokenID={tokenID}&newExpirationDays={expirationDays}";

            var res = await httpClient.GetAsync(URI);
            var responseContent = await res.Content.ReadFromJsonAsync<ResponseDTO<string>>();

            return responseContent;
        }

        public async Task<List<PersonalAccessTokenDTO>> GetTokens(int companyID)
        {
            string URI = $"{identityURL}/api/PAT/GetTokens?companyID={companyID}";

            var res = await httpClient.GetAsync(URI);
            var responseContent = await res.Content.ReadFromJsonAsync<ResponseDTO<List<PersonalAccessTokenDTO>>>();

            // Only the Data list is returned, and any error details in the wrapper are dropped
            // here.
            return responseContent.Data;
        }

    }
}
