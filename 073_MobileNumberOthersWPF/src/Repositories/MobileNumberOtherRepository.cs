/*
 * Wraps the Contact service's MobileNumberOthers endpoints for the WPF client. Every method builds
 * a URL under apiUrl, sends it through the shared HttpClient, and deserialises the JSON body
 * straight into a ResponseDTO or PagedResponseDTO, so the outcome always comes from the body.
 * Create and update send the DTO as a UTF-8 JSON body built by ToJson. The two history calls go
 * together: GetHistoryColumnNames lists names a caller can pass back as GetHistory's column
 * filter.
 */
using CommonDTO;
using CommonDTO.Filters;
using ContactService.Contracts.DTOs;
using Microsoft.Extensions.Configuration;
using MobileNumberOthersWPF.Interfaces.Repositories;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;

namespace MobileNumberOthersWPF.Repositories
{
    /// <summary>
    /// Calls the Contact service for the company's other mobile numbers. Failures are read from
    /// the ResponseDTO body, the HTTP status is not inspected.
    /// </summary>
    public class MobileNumberOtherRepository : IMobileNumberOtherRepository
    {
        /// <summary>
        /// Supplied by the caller and shared by every request; this class never disposes it.
        /// </summary>
        private readonly HttpClient client;
        /// <summary>
        /// The gateway base with "/Contact" appended; every endpoint path below continues with
        /// "/v1/MobileNumberOthers".
        /// </summary>
        private readonly string apiUrl;

        public MobileNumberOtherRepository(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            // Read once at construction, so a changed setting takes effect only for a new
            // repository; a setting of X gives X/Contact.
            this.apiUrl = configuration["ipofficeGatewayUrl"] + "/Contact";
        }

        public async Task<ResponseDTO<List<MobileNumberOtherDTO>>> GetMobileNumbers(int companyId)
        {
            var response = await client.GetAsync($"{apiUrl}/v1/MobileNumberOthers/{companyId}");
            // The body is deserialised whatever the status code, so an error reply is read as the
            // service's ResponseDTO.
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<MobileNumberOtherDTO>>>();
        }

        public async Task<ResponseDTO<MobileNumberOtherDTO>> GetMobileNumber(int companyId, int id)
        {
            var response = await client.GetAsync($"{apiUrl}/v1/MobileNumberOthers/{companyId}/{id}");
            return await response.Content.ReadFromJsonAsync<ResponseDTO<MobileNumberOtherDTO>>();
        }

        public async Task<ResponseDTO<MobileNumberOtherDTO>> CreateMobileNumber(MobileNumberOtherDTO mobileNumberOther)
        {
            // Create and update share ToJson and the same path; only the HTTP verb differs.
            var response = await client.PostAsync($"{apiUrl}/v1/MobileNumberOthers", ToJson(mobileNumberOther));
            return await response.Content.ReadFromJsonAsync<ResponseDTO<MobileNumberOtherDTO>>();
        }

        public async Task<ResponseDTO<MobileNumberOtherDTO>> UpdateMobileNumber(MobileNumberOtherDTO mobileNumberOther)
        {
            // Which number changes is given by the id in the body.
            var response = await client.PutAsync($"{apiUrl}/v1/MobileNumberOthers", ToJson(mobileNumberOther));
            return await response.Content.ReadFromJsonAsync<ResponseDTO<MobileNumberOtherDTO>>();
        }

        public async Task<ResponseDTO> DeleteMobileNumber(int companyId, int id)
        {
            // Delete gets back a non-generic ResponseDTO, so no entity is returned, only the
            // outcome.
            var response = await client.DeleteAsync($"{apiUrl}/v1/MobileNumberOthers/{companyId}/{id}");
            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }

        public async Task<PagedResponseDTO<List<MobileNumberOtherHistoryDTO>>> GetHistory(int companyId, int id, string columnName, PaginationFilter filter)
        {
            // filter is read directly and must not be null; for example page 2 of size 50 gives
            // "?pageNumber=2&pageSize=50".
            var url = $"{apiUrl}/v1/MobileNumberOthers/{companyId}/{id}/History?pageNumber={filter.PageNumber}&pageSize={filter.PageSize}";
            // A null column name asks for every column.
            if (columnName != null)
            {
                // Escaping keeps a name with spaces or an ampersand from breaking the query, e.g.
                // "Start date" becomes "Start%20date".
                url += "&columnName=" + Uri.EscapeDataString(columnName);
            }
            var response = await client.GetAsync(url);
            return await response.Content.ReadFromJsonAsync<PagedResponseDTO<List<MobileNumberOtherHistoryDTO>>>();
        }

        public async Task<ResponseDTO<List<string>>> GetHistoryColumnNames(int companyId, int id)
        {
            // Returns the column names that have history for this number, the candidates for
            // GetHistory's columnName.
            var response = await client.GetAsync($"{apiUrl}/v1/MobileNumberOthers/{companyId}/{id}/History/ColumnNames");
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<string>>>();
        }

        private static ByteArrayContent ToJson(MobileNumberOtherDTO value)
        {
            // ByteArrayContent carries no media type of its own, so the header is set below for
            // the service to read the body as JSON.
            var content = new ByteArrayContent(System.Text.Encoding.UTF8.GetBytes(JsonSerializer.Serialize(value)));
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            return content;
        }
    }
}
