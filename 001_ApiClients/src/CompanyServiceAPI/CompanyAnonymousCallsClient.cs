/*
 * Reads, updates and fetches the change history of a company's anonymous inbound call setting on
 * the company service. Each method builds a URL from the configured companyServiceUrl, sends the
 * request and reads the body into a ResponseDTO envelope with ReadFromJsonAsync. The HTTP status
 * is not inspected, so callers must read the outcome from the envelope, and a body that is not
 * JSON makes the read throw.
 */
using CommonDTO;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using CompanyService.Contracts.DTOs;
using ErpService.Contracts.DTO;
using System.Net.Http.Json;

namespace ApiClients.CompanyServiceAPI
{
    public class CompanyAnonymousCallsClient: ICompanyAnonymousCallsClient
    {
        private readonly HttpClient client;
        private readonly string baseUrl;

        public CompanyAnonymousCallsClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            // Paths are appended directly, so the configured URL must end with '/'.
            this.baseUrl = configuration["companyServiceUrl"];

        }

        public async Task<ResponseDTO<CompanyAnonymousInboundCallsDTO>> GetCompanyAnonymousCalls(int companyId)
        {
            var response = await client.GetAsync($"{baseUrl}CompanyAnonymousInboundCalls/{companyId}");
            return await response.Content.ReadFromJsonAsync<ResponseDTO<CompanyAnonymousInboundCallsDTO>>();
        }
        
              
        //Update
        public async Task<ResponseDTO<CompanyAnonymousInboundCallsDTO>> UpdateCompanyAnonymousCalls(CompanyAnonymousInboundCallsDTO companyAnonymousInboundCallsDTO)
        {

            // System.Text.Json with default options keeps the DTO's property names as declared.
            // The bytes get an explicit application/json content type because ByteArrayContent
            // sets none.
            string myContent = JsonSerializer.Serialize(companyAnonymousInboundCallsDTO);
            var buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            var requestUri = baseUrl + "CompanyAnonymousInboundCalls";

            var request = new HttpRequestMessage(HttpMethod.Put, requestUri);
            request.Content = byteContent;
                       
            var response = await client.SendAsync(request);

            return await response.Content.ReadFromJsonAsync<ResponseDTO<CompanyAnonymousInboundCallsDTO>>();

        }

        public async Task<ResponseDTO<List<DataHistoryDTO>>> GetCompanyAnonymousCallsHistory(int companyId)
        {
            // History sits under a separate 'history/' prefix: company 42 gives
            // '{baseUrl}history/CompanyAnonymousInboundCalls/42', and the reply is a list of
            // DataHistoryDTO rows.
            var resposne = await client.GetAsync($"{baseUrl}history/CompanyAnonymousInboundCalls/{companyId}");
            return await resposne.Content.ReadFromJsonAsync<ResponseDTO<List<DataHistoryDTO>>>();
        }

    }
}
