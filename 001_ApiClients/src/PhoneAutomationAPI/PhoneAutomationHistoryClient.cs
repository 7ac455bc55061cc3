/*
 * Reads phone automation history records through the gateway's "/phoneactions" prefix, either for
 * a whole company or for one automation of one employee. Both methods read the body as a list
 * inside a ResponseDTO without checking the status code.
 */
using ApiClients.PhoneAutomationAPI.Interfaces;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using PhoneActionsHandler.Contracts.DTOs;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace ApiClients.PhoneAutomationAPI
{
    public class PhoneAutomationHistoryClient : IPhoneAutomationHistoryClient
    {
        private readonly HttpClient client;
        private readonly string baseUrl;
        public PhoneAutomationHistoryClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            this.baseUrl = configuration["jalvanoGatewayUrl"] + "/phoneactions";
        }

        public async Task<ResponseDTO<List<PhoneAutomationHistoryDTO>>> GetPhoneAutomationHistories(int companyId)
        {
            // Here Histories follows the company id directly, e.g.
            // {jalvanoGatewayUrl}/phoneactions/v1/Automations/4/Histories. The overload below
            // places it after the employee and automation ids.
            var response = await client.GetAsync($"{baseUrl}/v1/Automations/{companyId}/Histories");

            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<PhoneAutomationHistoryDTO>>>();
        }

        public async Task<ResponseDTO<List<PhoneAutomationHistoryDTO>>> GetPhoneAutomationHistories(int companyId, int employeeId, int phoneAutomationId)
        {
            var response = await client.GetAsync($"{baseUrl}/v1/Automations/{companyId}/{employeeId}/{phoneAutomationId}/Histories");

            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<PhoneAutomationHistoryDTO>>>();
        }
    }
}
