/*
 * Manages the pairing between a company and its tenant through the gateway: reading, saving and
 * removing a tenant record, and requesting an authentication URL. The base address comes from the
 * gateway URL setting. GetTenant and GenerateAuthenticationUrl deserialize the body whatever the
 * status. RemoveTenant and SaveTenant go through GetResponse, which lets 400 responses carry their
 * error lists, throws for other failures, and rethrows an exception serialized in the body when
 * the envelope reports failure without errors.
 */
using CommonDTO;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using TeamsPresence.Contracts.DTOs;

namespace ApiClients.TeamsPresenceAPI
{
    public class CompanyTenantClient : ICompanyTenantClient
    {
        private readonly HttpClient client;
        private readonly string apiUrl;

        public CompanyTenantClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            apiUrl = configuration["jalvanoGatewayUrl"];
        }

        public async Task<ResponseDTO<CompanyTenantDTO>> GetTenant(int companyId)
        {
            var url = $"{apiUrl}/Teams/v1/Tenants/{companyId}";

            var response = await client.GetAsync(url);
            // The status is not checked, so the body is read as the envelope even for error
            // responses.
            return await response.Content.ReadFromJsonAsync<ResponseDTO<CompanyTenantDTO>>();
        }

        public async Task<ResponseDTO<string>> GenerateAuthenticationUrl(int companyId, string tenantId)
        {

            // The request is serialized with System.Text.Json and sent as raw UTF-8 bytes, with
            // the JSON content type set by hand below.
            var myContent = System.Text.Json.JsonSerializer.Serialize(new GenerateUrlRequestDTO() { CompanyId = companyId, TenantId = tenantId });

            var buffer = Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);

            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");


            var response = await client.PostAsync(apiUrl + "/Teams/v1/Tenants/GenerateAuthenticateUrl", byteContent);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<string>>();
        }

        public async Task<ResponseDTO> RemoveTenant(int companyId)
        {
            string requestURI = $"{apiUrl}/Teams/v1/Tenants/{companyId}";
            // Sends DELETE to the same per-company address that GetTenant reads.
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Delete, requestURI);
            HttpResponseMessage response = await this.client.SendAsync(request);

            return await GetResponse(response);
        }

        /// <summary>
        /// Pairs the company with the tenant, under the address the tenant is read and removed at.
        /// </summary>
        public async Task<ResponseDTO<CompanyTenantDTO>> SaveTenant(CompanyTenantDTO companyTenant)
        {
            var response = await client.PostAsJsonAsync($"{apiUrl}/Teams/v1/Tenants", companyTenant);
            return await GetResponse<CompanyTenantDTO>(response);
        }

        protected async Task<ResponseDTO> GetResponse(HttpResponseMessage response)
        {
            // A 400 response is let through because its body then holds the envelope with
            // validation errors; any other non-success status throws HttpRequestException here.
            if (response.StatusCode != HttpStatusCode.BadRequest)
            {
                response.EnsureSuccessStatusCode();
            }

            var jsonString = await response.Content.ReadAsStringAsync();
            var result = JsonConvert.DeserializeObject<ResponseDTO>(jsonString);

            // This branch runs for a null envelope, or one marked unsuccessful that lists no
            // Errors or GroupedErrors. The body is then read as a serialized Exception and thrown
            // if it deserializes; otherwise the envelope, possibly null, is returned. A 400 with
            // success false and an errors list is returned unchanged.
            if (result == null || (!result.Success && result.Errors == null && result.GroupedErrors == null))
            {
                var exception = JsonConvert.DeserializeObject<Exception>(jsonString);
                if (exception != null)
                    throw exception;
            }

            return result;
        }

        /// <summary>
        /// Follows the same steps as the non-generic GetResponse, but keeps the typed payload of
        /// ResponseDTO&lt;T&gt;.
        /// </summary>
        protected async Task<ResponseDTO<T>> GetResponse<T>(HttpResponseMessage response)
        {
            if (response.StatusCode != HttpStatusCode.BadRequest)
            {
                response.EnsureSuccessStatusCode();
            }

            var jsonString = await response.Content.ReadAsStringAsync();
            var result = JsonConvert.DeserializeObject<ResponseDTO<T>>(jsonString);

            if (result == null || (!result.Success && result.Errors == null && result.GroupedErrors == null))
            {
                var exception = JsonConvert.DeserializeObject<Exception>(jsonString);
                if (exception != null)
                    throw exception;
            }

            return result;
        }
    }
}
