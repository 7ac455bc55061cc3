/*
 * Reads phone action logs through the gateway named by the "jalvanoGatewayUrl" setting, under its
 * "/phoneactions" prefix. The three methods narrow one route a segment at a time: company, then
 * employee, then log id. Each reads the body as a ResponseDTO without looking at the status code.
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
    public class ActionLogClient : IActionLogClient
    {

        private readonly HttpClient client;
        private readonly string baseUrl;
        public ActionLogClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            // The prefix is appended once here. For example, company 4 and employee 8 give
            // {jalvanoGatewayUrl}/phoneactions/v1/ActionLogs/4/8.
            this.baseUrl = configuration["jalvanoGatewayUrl"] + "/phoneactions";
        }

        public async Task<ResponseDTO<List<ActionLogDTO>>> GetActionLogs(int companyId)
        {
            var response = await client.GetAsync($"{baseUrl}/v1/ActionLogs/{companyId}");

            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<ActionLogDTO>>>();
        }

        public async Task<ResponseDTO<List<ActionLogDTO>>> GetActionLogs(int companyId, int employeeId)
        {
            var response = await client.GetAsync($"{baseUrl}/v1/ActionLogs/{companyId}/{employeeId}");

            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<ActionLogDTO>>>();
        }

        public async Task<ResponseDTO<ActionLogDTO>> GetActionLog(int companyId, int employeeId, int id)
        {
            var response = await client.GetAsync($"{baseUrl}/v1/ActionLogs/{companyId}/{employeeId}/{id}");

            return await response.Content.ReadFromJsonAsync<ResponseDTO<ActionLogDTO>>();
        }
    }
}
