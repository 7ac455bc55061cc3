/*
 * Lists, reads, creates, updates and deletes sale price reference functions on the sale-prices
 * service. Unlike the other sale-price clients, no path here contains an operator id, so each
 * resource is addressed by its own id alone. Every method sends one request through the injected
 * HttpClient and maps 401 or 403 to a local error envelope with a message for that action.
 * Otherwise it deserializes the response body as the matching ResponseDTO.
 */
using ApiClients.SalePricesAPI.Interfaces;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using SalesPricesSystem.Contracts.DTOs;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;


namespace ApiClients.SalePricesAPI
{
    public class SalePriceReferenceFunctionClient : ISalePriceReferenceFunctionClient
    {
        private readonly HttpClient client;
        private readonly string apiUrl;

        public SalePriceReferenceFunctionClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            this.apiUrl = configuration["jalvanoGatewayUrl"] + "/saleprices";
        }

        /// <summary>
        /// The list call takes no filter or paging arguments, so it returns whatever set the
        /// service sends.
        /// </summary>
        public async Task<ResponseDTO<List<SalePriceReferenceFunctionDTO>>> GetSalePriceReferenceFunctions()
        {
            var response = await client.GetAsync($"{apiUrl}/v1/SalePriceReferenceFunctions");
            // Any status other than 401 or 403 goes on to deserialization. A body that is not
            // valid JSON makes the read throw, so the caller gets an exception instead of an
            // envelope.
            if (response.StatusCode == HttpStatusCode.Forbidden || response.StatusCode == HttpStatusCode.Unauthorized)
            {
                return new ResponseDTO<List<SalePriceReferenceFunctionDTO>>(new ErrorDTO((int)response.StatusCode, "No access to get sale price reference functions"));
            }
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<SalePriceReferenceFunctionDTO>>>();
        }

        public async Task<ResponseDTO<SalePriceReferenceFunctionDTO>> GetSalePriceReferenceFunction(int id)
        {
            // The id goes straight into the path, with no check on its value before the request.
            var response = await client.GetAsync($"{apiUrl}/v1/SalePriceReferenceFunctions/{id}");
            if (response.StatusCode == HttpStatusCode.Forbidden || response.StatusCode == HttpStatusCode.Unauthorized)
            {
                return new ResponseDTO<SalePriceReferenceFunctionDTO>(new ErrorDTO((int)response.StatusCode, "No access to get sale price reference function"));
            }
            return await response.Content.ReadFromJsonAsync<ResponseDTO<SalePriceReferenceFunctionDTO>>();
        }

        public async Task<ResponseDTO<SalePriceReferenceFunctionDTO>> CreateSalePriceReferenceFunction(SalePriceReferenceFunctionDTO dto)
        {
            // The DTO is serialized with the web defaults of System.Net.Http.Json, which give
            // camelCase property names.
            var response = await client.PostAsJsonAsync($"{apiUrl}/v1/SalePriceReferenceFunctions", dto);
            if (response.StatusCode == HttpStatusCode.Forbidden || response.StatusCode == HttpStatusCode.Unauthorized)
            {
                return new ResponseDTO<SalePriceReferenceFunctionDTO>(new ErrorDTO((int)response.StatusCode, "No access to create sale price reference function"));
            }
            return await response.Content.ReadFromJsonAsync<ResponseDTO<SalePriceReferenceFunctionDTO>>();
        }

        public async Task<ResponseDTO<SalePriceReferenceFunctionDTO>> UpdateSalePriceReferenceFunction(SalePriceReferenceFunctionDTO dto)
        {
            // The PUT goes to the collection path with no id, so the DTO body alone says which
            // function is updated.
            var response = await client.PutAsJsonAsync($"{apiUrl}/v1/SalePriceReferenceFunctions", dto);
            if (response.StatusCode == HttpStatusCode.Forbidden || response.StatusCode == HttpStatusCode.Unauthorized)
            {
                return new ResponseDTO<SalePriceReferenceFunctionDTO>(new ErrorDTO((int)response.StatusCode, "No access to update sale price reference function"));
            }
            return await response.Content.ReadFromJsonAsync<ResponseDTO<SalePriceReferenceFunctionDTO>>();
        }

        public async Task<ResponseDTO> DeleteSalePriceReferenceFunction(int id)
        {
            // Reads back the non-generic ResponseDTO, the same envelope type used for the local
            // 401/403 error.
            var response = await client.DeleteAsync($"{apiUrl}/v1/SalePriceReferenceFunctions/{id}");
            if (response.StatusCode == HttpStatusCode.Forbidden || response.StatusCode == HttpStatusCode.Unauthorized)
            {
                return new ResponseDTO(new ErrorDTO((int)response.StatusCode, "No access to delete sale price reference function"));
            }
            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }
    }
}
