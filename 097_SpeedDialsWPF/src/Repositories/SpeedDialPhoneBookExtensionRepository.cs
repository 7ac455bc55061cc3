/*
 * Wraps the gateway's speed-dial phone book extension endpoints under the Contact area: list,
 * single read, create, update, delete and paged history for a company. Each method builds a URL
 * from the shared apiUrl, sends one request through the injected HttpClient and deserializes the
 * body into a ResponseDTO or PagedResponseDTO envelope. The status code is not checked before
 * reading, so each outcome reaches the caller only through the envelope's contents.
 */
using CommonDTO;
using CommonDTO.Filters;
using ContactService.Contracts.DTOs;
using Microsoft.Extensions.Configuration;
using SpeedDialsWPF.Interfaces.Repositories;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace SpeedDialsWPF.Repositories
{
    public class SpeedDialPhoneBookExtensionRepository : ISpeedDialPhoneBookExtensionRepository
    {
        private readonly HttpClient client;
        private readonly string apiUrl;

        public SpeedDialPhoneBookExtensionRepository(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            // This is the same base as the phone book and speed dial repositories; each call
            // appends the versioned resource path.
            this.apiUrl = configuration["ipofficeGatewayUrl"] + "/Contact";
        }

        public async Task<ResponseDTO<List<SpeedDialPhoneBookExtensionDTO>>> GetBookExtensions(int companyId)
        {
            var response = await client.GetAsync($"{apiUrl}/v1/SpeedDialPhoneBookExtensions/{companyId}");
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<SpeedDialPhoneBookExtensionDTO>>>();
        }

        public async Task<ResponseDTO<SpeedDialPhoneBookExtensionDTO>> GetPhoneBookExtension(int companyId, int id)
        {
            // Every read and delete is scoped by company: companyId 3 and id 12 give
            // {apiUrl}/v1/SpeedDialPhoneBookExtensions/3/12.
            var response = await client.GetAsync($"{apiUrl}/v1/SpeedDialPhoneBookExtensions/{companyId}/{id}");
            return await response.Content.ReadFromJsonAsync<ResponseDTO<SpeedDialPhoneBookExtensionDTO>>();
        }

        public async Task<ResponseDTO<SpeedDialPhoneBookExtensionDTO>> CreatePhoneBookExtension(SpeedDialPhoneBookExtensionDTO phoneBookExtension)
        {
            // The body is serialized with default JsonSerializer options, so property names go out
            // as declared in the DTO, while responses are read with ReadFromJsonAsync's web
            // defaults, which match names case-insensitively.
            string myContent = JsonSerializer.Serialize(phoneBookExtension);
            var buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            // ByteArrayContent carries no content type of its own, so the JSON media type is set
            // before sending.
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            var response = await client.PostAsync($"{apiUrl}/v1/SpeedDialPhoneBookExtensions", byteContent);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<SpeedDialPhoneBookExtensionDTO>>();
        }

        public async Task<ResponseDTO<SpeedDialPhoneBookExtensionDTO>> UpdatePhoneBookExtension(SpeedDialPhoneBookExtensionDTO phoneBookExtension)
        {
            string myContent = JsonSerializer.Serialize(phoneBookExtension);
            var buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            // Update uses PUT on the collection URL with no id in the path, so the only id sent is
            // the one inside the serialized DTO.
            var response = await client.PutAsync($"{apiUrl}/v1/SpeedDialPhoneBookExtensions", byteContent);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<SpeedDialPhoneBookExtensionDTO>>();
        }

        public async Task<ResponseDTO> DeletePhoneBookExtension(int companyId, int id)
        {
            var response = await client.DeleteAsync($"{apiUrl}/v1/SpeedDialPhoneBookExtensions/{companyId}/{id}");
            // Delete reads back the non-generic ResponseDTO rather than a typed envelope.
            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }

        public async Task<PagedResponseDTO<List<SpeedDialPhoneBookExtensionHistoryDTO>>> GetHistories(int companyId, int phoneBookExtensionId, PaginationFilter filter)
        {
            // The filter must be non-null, because its values are read while the URL is built;
            // page 2 with size 20 appends ?pageNumber=2&pageSize=20 after the History segment.
            var response = await client.GetAsync($"{apiUrl}/v1/SpeedDialPhoneBookExtensions/{companyId}/{phoneBookExtensionId}/History?pageNumber={filter.PageNumber}&pageSize={filter.PageSize}");
            return await response.Content.ReadFromJsonAsync<PagedResponseDTO<List<SpeedDialPhoneBookExtensionHistoryDTO>>>();
        }

    }
}
