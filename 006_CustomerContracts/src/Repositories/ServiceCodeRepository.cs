/*
 * Fetches the full service-code list from the "ContractRatingUrl" service as a single GET whose
 * JSON body is parsed into a ResponseDTO of ServiceCodeDTO.
 */
using ContractRating.Contracts.DTOs;
using ContractRating.Contracts.Enums;

using CustomerContracts.Interfaces.Repositories;

using Microsoft.Extensions.Configuration;

using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace CustomerContracts.Repositories
{
    public class ServiceCodeRepository : IServiceCodeRepository
    {
        private readonly HttpClient client;
        private readonly string? apiUrl;

        public ServiceCodeRepository(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            apiUrl = configuration["ContractRatingUrl"];
        }


        public async Task<CommonDTO.ResponseDTO<System.Collections.Generic.List<ServiceCodeDTO>>> GetServiceCodes()
        {
            // Building an HttpRequestMessage and calling SendAsync has the same effect as GetAsync
            // on this path.
            var request = new HttpRequestMessage(HttpMethod.Get, apiUrl + "api/ServiceCodes");
            var response = await client.SendAsync(request);
            // Types are fully qualified because CommonDTO and System.Collections.Generic are not
            // imported in this file.
            return await response.Content.ReadFromJsonAsync<CommonDTO.ResponseDTO<System.Collections.Generic.List<ServiceCodeDTO>>>();
        }
    }
}
