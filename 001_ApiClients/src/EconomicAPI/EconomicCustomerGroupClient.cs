/*
 * Reads one customer group for an operator from the Economic service and deserializes the reply
 * into a ResponseDTO without checking the HTTP status.
 */
using CommonDTO;
using Economic.ThirdPartyModels.Models;
using Economics.Contracts.DTOs;
using Microsoft.Extensions.Configuration;
using System.Net.Http.Json;
using System.Text.Json.Serialization;

namespace ApiClients.EconomicAPI
{
    public class EconomicCustomerGroupClient : IEconomicCustomerGroupClient
    {
        private readonly HttpClient httpClient;

        private readonly string apiUrl;

        public EconomicCustomerGroupClient(HttpClient httpClient, IConfiguration configuration)
        {
            this.httpClient = httpClient;
            apiUrl = configuration["EconomicAPI"];
        }

        public async Task<ResponseDTO<EconomicCustomerGroup>> GetCustomerGroup(int wl, int customerGroupNumber)
        {
            // The group number comes before the operator id in this path, the reverse of most
            // other routes in these clients.
            var response = await httpClient.GetAsync($"{apiUrl}CustomerGroup/{customerGroupNumber}/{wl}");
            return await response.Content.ReadFromJsonAsync<ResponseDTO<EconomicCustomerGroup>>();
        }
    }
}
