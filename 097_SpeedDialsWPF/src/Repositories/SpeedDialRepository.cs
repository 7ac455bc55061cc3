/*
 * Talks to the gateway's speed dial endpoints in the Contact area, covering list, single read,
 * create, update, delete and paged history per company. Each method issues one HttpClient request
 * against apiUrl and returns the deserialized envelope as-is. SpeedDialService consumes it through
 * ISpeedDialRepository.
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
    public class SpeedDialRepository : ISpeedDialRepository
    {
        private readonly HttpClient client;
        private readonly string apiUrl;

        public SpeedDialRepository(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            // Shares the Contact base with the phone book repositories; only the resource segment
            // after /v1 differs.
            this.apiUrl = configuration["ipofficeGatewayUrl"] + "/Contact";
        }

        public async Task<ResponseDTO<List<SpeedDialDTO>>> GetSpeedDials(int companyId)
        {
            var response = await client.GetAsync($"{apiUrl}/v1/SpeedDials/{companyId}");
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<SpeedDialDTO>>>();
        }

        public async Task<ResponseDTO<SpeedDialDTO>> GetSpeedDial(int companyId, int id)
        {
            // For example, companyId 2 and id 40 request {apiUrl}/v1/SpeedDials/2/40.
            var response = await client.GetAsync($"{apiUrl}/v1/SpeedDials/{companyId}/{id}");
            return await response.Content.ReadFromJsonAsync<ResponseDTO<SpeedDialDTO>>();
        }

        public async Task<ResponseDTO<SpeedDialDTO>> CreateSpeedDial(SpeedDialDTO speedDial)
        {
            // Default JsonSerializer options write names as declared, whereas ReadFromJsonAsync
            // reads replies with case-insensitive web defaults.
            string myContent = JsonSerializer.Serialize(speedDial);
            var buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            // ByteArrayContent has no content type by default, so the JSON media type must be set
            // here for the body to be labelled as JSON.
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            var response = await client.PostAsync($"{apiUrl}/v1/SpeedDials", byteContent);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<SpeedDialDTO>>();
        }

        public async Task<ResponseDTO<SpeedDialDTO>> UpdateSpeedDial(SpeedDialDTO speedDial)
        {
            string myContent = JsonSerializer.Serialize(speedDial);
            var buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            // PUT goes to the bare collection URL, so the only id sent is the one inside the
            // serialized DTO.
            var response = await client.PutAsync($"{apiUrl}/v1/SpeedDials", byteContent);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<SpeedDialDTO>>();
        }

        public async Task<ResponseDTO> DeleteSpeedDial(int companyId, int id)
        {
            var response = await client.DeleteAsync($"{apiUrl}/v1/SpeedDials/{companyId}/{id}");
            // The envelope is read whatever the status code, and an empty or non-JSON body makes
            // ReadFromJsonAsync throw.
            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }

        public async Task<PagedResponseDTO<List<SpeedDialHistoryDTO>>> GetHistories(int companyId, int speedDialId, PaginationFilter filter)
        {
            // History is fetched per speed dial.
            var response = await client.GetAsync($"{apiUrl}/v1/SpeedDials/{companyId}/{speedDialId}/History?pageNumber={filter.PageNumber}&pageSize={filter.PageSize}");
            return await response.Content.ReadFromJsonAsync<PagedResponseDTO<List<SpeedDialHistoryDTO>>>();
        }
    }
}
