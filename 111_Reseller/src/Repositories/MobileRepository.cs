/*
 * Lists, creates, updates and deletes an operator's mobile records through the reseller API. Reads
 * return lists of MobileDTO, create and update send the whole DTO as JSON and get a MobileDTO
 * envelope back, and delete returns only the envelope.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using CashReseller.Contracts.DTOs;
using CommonDTO;
using Microsoft.Extensions.Configuration;

namespace Reseller.Repositories
{
    public class MobileRepository : IMobileRepository
    {
        private readonly string apiUrl;
        private readonly HttpClient httpClient;

        public MobileRepository(HttpClient httpClient, IConfiguration configuration)
        {
            apiUrl = configuration["ResellerAPI"];
            this.httpClient = httpClient;
        }

        /// <summary>
        /// All mobiles of the operator, with no company filter.
        /// </summary>
        public async Task<ResponseDTO<List<MobileDTO>>> GetMobiles(int wlOperatorId)
        {
            var url = $"{apiUrl}mobiles/{wlOperatorId}";
            var resposne = await httpClient.GetAsync(url);
            var result = await resposne.Content.ReadFromJsonAsync<ResponseDTO<List<MobileDTO>>>();

            return result;
        }


        /// <summary>
        /// The same route with a company id appended narrows the list to that company.
        /// </summary>
        public async Task<ResponseDTO<List<MobileDTO>>> GetMobiles(int wlOperatorId, int companyId)
        {
            var url = $"{apiUrl}mobiles/{wlOperatorId}/{companyId}";
            var resposne = await httpClient.GetAsync(url);
            var result = await resposne.Content.ReadFromJsonAsync<ResponseDTO<List<MobileDTO>>>();

            return result;
        }

        public async Task<ResponseDTO<MobileDTO>> CreateMobile(MobileDTO mobile)
        {
            // Default serializer options, so property names go out in the DTO's own casing.
            var myContent = JsonSerializer.Serialize(mobile);
            var buffer = Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            // Only the media type is set, with no charset parameter.
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            // Create and update share the Mobiles path; POST or PUT alone decides whether a new
            // record or an existing one is written.
            var response = await httpClient.PostAsync(apiUrl + "Mobiles", byteContent);
            var result = await response.Content.ReadFromJsonAsync<ResponseDTO<MobileDTO>>();

            return result;
        }

        public async Task<ResponseDTO<MobileDTO>> UpdateMobile(MobileDTO mobile)
        {
            var myContent = JsonSerializer.Serialize(mobile);
            var buffer = Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            var response = await httpClient.PutAsync(apiUrl + "Mobiles", byteContent);
            var result = await response.Content.ReadFromJsonAsync<ResponseDTO<MobileDTO>>();

            return result;
        }

        public async Task<ResponseDTO> DeleteMobile(int wlOperatorId, int mobileId)
        {
            // Shares its path shape with the company-filtered GetMobiles, so the DELETE verb is
            // what makes the second id mean a mobile rather than a company.
            var url = $"{apiUrl}mobiles/{wlOperatorId}/{mobileId}";
            var resposne = await httpClient.DeleteAsync(url);
            var result = await resposne.Content.ReadFromJsonAsync<ResponseDTO>();

            return result;
        }
    }
}
