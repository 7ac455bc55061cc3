/*
 * Client for the financing-partner endpoints of the service whose base address is the
 * "ContractsUrl" setting: full and simple partner lists, create, update, delete, and change
 * history. Each method appends a relative path with no leading slash to apiUrl, so the configured
 * value must end with "/" for the paths to join correctly. Every call sends one request through
 * the shared HttpClient and reads the body as JSON into a ResponseDTO shape. The status code is
 * not checked, so a non-success reply is parsed into the same type. The two history calls share
 * the .../{wlOperatorId}/{partnerId}/History route.
 */
using CommonDTO;
using CommonDTO.Filters;

using CustomerContracts.Contracts.DTOs;
using CustomerContracts.Interfaces.Repositories;

using Microsoft.Extensions.Configuration;

using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace CustomerContracts.Repositories
{
    public class FinancingPartnerRepository : IFinancingPartnerRepository
    {
        private readonly HttpClient client;
        /// <summary>
        /// Null when the key is absent. string.Format and + then render it as empty, which leaves a
        /// relative URI that only works if the client has a BaseAddress.
        /// </summary>
        private readonly string? apiUrl;

        public FinancingPartnerRepository(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            apiUrl = configuration["ContractsUrl"];
        }

        /// <summary>
        /// string.Format writes bools as "True"/"False". For example, wlOperatorId 7 with
        /// showActive true requests
        /// "{apiUrl}FinancingPartners/7?showSimple=false&amp;showOnlyActive=True".
        /// </summary>
        public async Task<ResponseDTO<List<FinancingPartnerDTO>>> GetFinancingPartners(int wlOperatorId, bool showActive)
        {
            var response = await client.GetAsync(string.Format("{0}FinancingPartners/{1}?showSimple=false&showOnlyActive={2}", apiUrl, wlOperatorId, showActive));
            // ReadFromJsonAsync uses web defaults (camelCase, case-insensitive). A body that is
            // not JSON throws JsonException.
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<FinancingPartnerDTO>>>();
        }

        public async Task<ResponseDTO<List<FinancingPartnerSimpleDTO>>> GetFinancingPartnersSimple(int wlOperatorId
            , bool showActive)
        {
            // Same path as the full list; showSimple=true asks for the simple DTO list.
            var response = await client.GetAsync(string.Format("{0}FinancingPartners/{1}?showSimple=true&showOnlyActive={2}", apiUrl, wlOperatorId, showActive));
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<FinancingPartnerSimpleDTO>>>();
        }

        public async Task<ResponseDTO<FinancingPartnerDTO>> CreateFinancingPartner(FinancingPartnerDTO financingPartner)
        {
            // JsonSerializer.Serialize with default options writes PascalCase property names,
            // unlike the web defaults used when reading replies.
            var myContent = JsonSerializer.Serialize(financingPartner);
            var buffer = Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            var response = await client.PostAsync(apiUrl + "FinancingPartners", byteContent);
            var responseString = await response.Content.ReadAsStringAsync();
            // The body was already read as a string above. Parsing it again works because the
            // response content is buffered.
            return await response.Content.ReadFromJsonAsync<ResponseDTO<FinancingPartnerDTO>>();
        }

        public async Task<ResponseDTO<FinancingPartnerDTO>> UpdateFinancingPartner(FinancingPartnerDTO financingPartner)
        {
            var myContent = JsonSerializer.Serialize(financingPartner);
            var buffer = Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            // PUT goes to the collection path with no id, so the partner to update is identified
            // only by the serialized body.
            var response = await client.PutAsync(apiUrl + "FinancingPartners", byteContent);
            var responseString = await response.Content.ReadAsStringAsync();
            return await response.Content.ReadFromJsonAsync<ResponseDTO<FinancingPartnerDTO>>();
        }

        public async Task<ResponseDTO> DeleteFinancingPartner(int wlOperatorId, int id)
        {
            // For example, operator 7 and partner 15 give "{apiUrl}FinancingPartners/7/15".
            var response = await client.DeleteAsync(string.Format("{0}FinancingPartners/{1}/{2}", apiUrl, wlOperatorId, id));
            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }

        public async Task<ResponseDTO<List<string>>> GetColumnNames(int wlOperatorId, int partnerId)
        {
            var response = await client.GetAsync(string.Format("{0}FinancingPartners/{1}/{2}/History/ColumnNames", apiUrl, wlOperatorId, partnerId));
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<string>>>();
        }

        public async Task<PagedResponseDTO<List<FinancingPartnerHistoryDTO>>> GetHistories(int wlOperatorId, int partnerId, string columnName, PaginationFilter filter)
        {
            // filter must not be null, because PageNumber and PageSize are read from it. For
            // example, page 2 of size 20 adds "pageNumber=2&pageSize=20&columnName=..." after the
            // History path.
            var response = await client.GetAsync(string.Format("{0}FinancingPartners/{1}/{2}/History?pageNumber={3}&pageSize={4}&columnName={5}", apiUrl, wlOperatorId, partnerId, filter.PageNumber, filter.PageSize, columnName));
            return await response.Content.ReadFromJsonAsync<PagedResponseDTO<List<FinancingPartnerHistoryDTO>>>();
        }
    }
}
