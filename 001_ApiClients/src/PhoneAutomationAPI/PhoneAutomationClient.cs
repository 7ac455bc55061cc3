/*
 * Manages phone automations through the gateway's "/phoneactions" prefix. It lists automations by
 * company or by company and employee, fetches, creates, updates and deletes one automation, and
 * deletes one action or extension inside an automation. Routes nest as company, employee and
 * automation id, then an optional Actions or Extensions child id. Each method sends through the
 * injected HttpClient and reads the body as a ResponseDTO whatever the status code.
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
    public class PhoneAutomationClient : IPhoneAutomationClient
    {
        private readonly HttpClient client;
        private readonly string baseUrl;
        public PhoneAutomationClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            this.baseUrl = configuration["jalvanoGatewayUrl"] + "/phoneactions";
        }

        public async Task<ResponseDTO<List<PhoneAutomationDTO>>> GetPhoneAutomations(int companyId)
        {
            var response = await client.GetAsync($"{baseUrl}/v1/Automations/{companyId}");

            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<PhoneAutomationDTO>>>();
        }

        public async Task<ResponseDTO<List<PhoneAutomationDTO>>> GetPhoneAutomations(int companyId, int employeeId)
        {
            var response = await client.GetAsync($"{baseUrl}/v1/Automations/{companyId}/{employeeId}");

            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<PhoneAutomationDTO>>>();
        }

        public async Task<ResponseDTO<PhoneAutomationDTO>> GetPhoneAutomation(int companyId, int employeeId, int id)
        {
            var response = await client.GetAsync($"{baseUrl}/v1/Automations/{companyId}/{employeeId}/{id}");

            return await response.Content.ReadFromJsonAsync<ResponseDTO<PhoneAutomationDTO>>();
        }

        public async Task<ResponseDTO<PhoneAutomationDTO>> CreatePhoneAutomation(PhoneAutomationDTO phoneAutomation)
        {
            // PostAsJsonAsync serializes with the System.Net.Http.Json web defaults, which write
            // camel-cased property names, unlike the hand-serialized bodies of the order clients.
            var response = await client.PostAsJsonAsync(baseUrl + "/v1/Automations/", phoneAutomation);

            return await response.Content.ReadFromJsonAsync<ResponseDTO<PhoneAutomationDTO>>();
        }

        public async Task<ResponseDTO<PhoneAutomationDTO>> UpdatePhoneAutomation(PhoneAutomationDTO phoneAutomation)
        {
            // Shares the create route, trailing slash included; PUT instead of POST selects the
            // update, and the automation is identified only by the body.
            var response = await client.PutAsJsonAsync(baseUrl + "/v1/Automations/", phoneAutomation);

            return await response.Content.ReadFromJsonAsync<ResponseDTO<PhoneAutomationDTO>>();
        }

        public async Task<ResponseDTO> DeletePhoneAutomation(int companyId, int employeeId, int id)
        {
            var response = await client.DeleteAsync($"{baseUrl}/v1/Automations/{companyId}/{employeeId}/{id}");

            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }

        public async Task<ResponseDTO> DeletePhoneAutomationAction(int companyId, int employeeId, int id, int actionId)
        {
            // Removes one action from an automation, not the automation itself. For example,
            // company 1, employee 2, automation 3 and action 7 give
            // .../v1/Automations/1/2/3/Actions/7; the extension delete below works the same way
            // under Extensions.
            var response = await client.DeleteAsync($"{baseUrl}/v1/Automations/{companyId}/{employeeId}/{id}/Actions/{actionId}");

            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }

        public async Task<ResponseDTO> DeletePhoneAutomationExtension(int companyId, int employeeId, int id, int extensionId)
        {
            var response = await client.DeleteAsync($"{baseUrl}/v1/Automations/{companyId}/{employeeId}/{id}/Extensions/{extensionId}");

            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }
    }
}
