/*
 * Calls the gateway's speed-dial phone book endpoints in the Contact area to list, read, create,
 * update and delete a company's phone books and to page through a phone book's history. Each
 * method sends one HttpClient request to a URL built from apiUrl. It deserializes the body into
 * the shared envelope types without inspecting the status code. SpeedDialPhoneBookService consumes
 * these methods through ISpeedDialPhoneBookRepository and maps the DTOs to presentation models.
 */
using CommonDTO;
using CommonDTO.Filters;
using ContactService.Contracts.DTOs;
using Microsoft.Extensions.Configuration;
using SpeedDialsWPF.Interfaces.Repositories;
using SpeedDialsWPF.Presentations;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace SpeedDialsWPF.Repositories
{
    public class SpeedDialPhoneBookRepository : ISpeedDialPhoneBookRepository
    {
        private readonly HttpClient client;
        private readonly string apiUrl;

        public SpeedDialPhoneBookRepository(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            // A missing ipofficeGatewayUrl leaves apiUrl as just "/Contact", since a null string
            // concatenates as empty.
            this.apiUrl = configuration["ipofficeGatewayUrl"] + "/Contact";
        }

        public async Task<ResponseDTO<List<SpeedDialPhoneBookDTO>>> GetPhoneBooks(int companyId)
        {
            var response = await client.GetAsync($"{apiUrl}/v1/SpeedDialPhoneBooks/{companyId}");
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<SpeedDialPhoneBookDTO>>>();
        }

        public async Task<ResponseDTO<SpeedDialPhoneBookDTO>> GetPhoneBook(int companyId, int phoneBookId)
        {
            // For example, companyId 5 and phoneBookId 9 resolve to
            // {apiUrl}/v1/SpeedDialPhoneBooks/5/9.
            var response = await client.GetAsync($"{apiUrl}/v1/SpeedDialPhoneBooks/{companyId}/{phoneBookId}");
            return await response.Content.ReadFromJsonAsync<ResponseDTO<SpeedDialPhoneBookDTO>>();
        }

        public async Task<ResponseDTO<SpeedDialPhoneBookDTO>> CreatePhoneBook(SpeedDialPhoneBookDTO phoneBook)
        {
            // The body is built by hand as UTF-8 JSON bytes using default serializer options, so
            // property names keep their declared casing.
            string myContent = JsonSerializer.Serialize(phoneBook);
            var buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            // The created phone book is taken from the response envelope, not from the argument
            // that was sent.
            var response = await client.PostAsync($"{apiUrl}/v1/SpeedDialPhoneBooks", byteContent);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<SpeedDialPhoneBookDTO>>();
        }

        public async Task<ResponseDTO<SpeedDialPhoneBookDTO>> UpdatePhoneBook(SpeedDialPhoneBookDTO phoneBook)
        {
            string myContent = JsonSerializer.Serialize(phoneBook);
            var buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            // PUT carries no id in the URL; the serialized DTO alone identifies the phone book.
            var response = await client.PutAsync($"{apiUrl}/v1/SpeedDialPhoneBooks", byteContent);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<SpeedDialPhoneBookDTO>>();
        }

        public async Task<ResponseDTO> DeletePhoneBook(int companyId, int phoneBookId)
        {
            // The company id and phone book id travel in the path, and the reply is read as an
            // untyped ResponseDTO.
            var response = await client.DeleteAsync($"{apiUrl}/v1/SpeedDialPhoneBooks/{companyId}/{phoneBookId}");
            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }

        /// <summary>
        /// Pagination values are read from filter while the URL is built, so a null filter throws
        /// before any request is sent.
        /// </summary>
        public async Task<PagedResponseDTO<List<SpeedDialPhoneBookHistoryDTO>>> GetHistories(int companyId, int phoneBookId, PaginationFilter filter)
        {
            // Page metadata comes from the gateway's response.
            var response = await client.GetAsync($"{apiUrl}/v1/SpeedDialPhoneBooks/{companyId}/{phoneBookId}/History?pageNumber={filter.PageNumber}&pageSize={filter.PageSize}");
            return await response.Content.ReadFromJsonAsync<PagedResponseDTO<List<SpeedDialPhoneBookHistoryDTO>>>();
        }
    }
}
