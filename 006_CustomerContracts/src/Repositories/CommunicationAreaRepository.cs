/*
 * Lists a company's communication areas from the service named by the ContractsUrl setting.
 */
using CommonDTO;
using CustomerContracts.Contracts.DTOs;
using CustomerContracts.Interfaces.Repositories;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace CustomerContracts.Repositories
{
    public class CommunicationAreaRepository : ICommunicationAreaRepository
    {
        private readonly HttpClient client;

        private readonly string apiUrl;

        public CommunicationAreaRepository(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            apiUrl = configuration["ContractsUrl"];
        }

        public async Task<ResponseDTO<List<CommunicationAreaDTO>>> GetCommunicationAreas(int companyId)
        { 
            // Unlike the contract rating routes there is no api/ segment, so ContractsUrl must
            // end, with a slash, where these routes begin; the body is parsed whatever the status.
            var response = await client.GetAsync($"{apiUrl}CommunicationAreas/{companyId}");
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<CommunicationAreaDTO>>>();
        }
    }
}
