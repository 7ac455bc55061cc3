/*
 * Sends create, update, delete and history requests for SIP extension states over the injected
 * HttpClient. Every URL is the base URL from configuration, then the fixed service path, then
 * route values, and each response is decoded by HelperMethods into the method's return type.
 */
using ApiClients;
using Microsoft.Extensions.Configuration;
using SIPExtensionStates.Interfaces.Clients;
using SIPExtensionStates.Models;
using SIPExtensionSystem.Contracts.DTOs;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace SIPExtensionStates.Clients
{
    /// <summary>
    /// Typed client for the SIP extension state endpoints under the "ipofficeGatewayUrl" setting,
    /// the same service path the shared read client uses. Responses go through HelperMethods, so
    /// a failed status or a response with errors throws.
    /// </summary>
    public class SIPExtensionStatesClient : ISIPExtensionStatesClient
    {
        readonly HttpClient client;
        readonly string baseUrl;
        readonly string servicePath;

        public SIPExtensionStatesClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            // Read once here; a configuration change made later does not reach this instance.
            baseUrl = configuration["ipofficeGatewayUrl"];
            servicePath = "SIPExtension/v1/SIPExtensionStates";
        }

        public async Task<SIPExtensionStateDTO> CreateSIPExtensionState(SIPExtensionStateDTO sipExtensionState)
        {
            // Create and update send the same JSON body to the collection URL, e.g.
            // {baseUrl}/SIPExtension/v1/SIPExtensionStates; only the HTTP verb differs.
            HttpResponseMessage result = await client.PostAsync($"{baseUrl}/{servicePath}", ToJson(sipExtensionState));
            return await HelperMethods.ProcessResponse<SIPExtensionStateDTO>(result);
        }

        public async Task<SIPExtensionStateDTO> UpdateSIPExtensionState(SIPExtensionStateDTO sipExtensionState)
        {
            HttpResponseMessage result = await client.PutAsync($"{baseUrl}/{servicePath}", ToJson(sipExtensionState));
            return await HelperMethods.ProcessResponse<SIPExtensionStateDTO>(result);
        }

        public async Task DeleteSIPExtensionState(int wlOperatorId, int id)
        {
            // Both keys go in the path: operator 7 and id 42 give .../SIPExtensionStates/7/42.
            HttpResponseMessage result = await client.DeleteAsync($"{baseUrl}/{servicePath}/{wlOperatorId}/{id}");
            await HelperMethods.ProcessResponse(result);
        }

        public async Task<List<string>> GetSIPExtensionStateHistoryColumnNames(int wlOperatorId, int tableRowId)
        {
            HttpResponseMessage result = await client.GetAsync($"{baseUrl}/{servicePath}/{wlOperatorId}/{tableRowId}/History/ColumnNames");
            return await HelperMethods.ProcessResponse<List<string>>(result);
        }

        public async Task<(List<SIPExtensionStateHistoryDTO>, int)> GetSIPExtensionStateHistory(int wlOperatorId, int tableRowId, int currentPage, string columnName = null)
        {
            // With page 2 and column Description the URL ends
            // .../History?pageNumber=2&columnName=Description; without a column the filter is left
            // off.
            string url = $"{baseUrl}/{servicePath}/{wlOperatorId}/{tableRowId}/History?pageNumber={currentPage}";
            if (columnName != null)
            {
                // Escaping keeps spaces or ampersands in a column name from breaking the query,
                // e.g. Last Edit becomes Last%20Edit.
                url += "&columnName=" + Uri.EscapeDataString(columnName);
            }
            HttpResponseMessage result = await client.GetAsync(url);
            return await HelperMethods.ProcessPagedResponse<List<SIPExtensionStateHistoryDTO>>(result);
        }

        private static ByteArrayContent ToJson(SIPExtensionStateDTO value)
        {
            // Serialized with System.Text.Json default options, so property names go out as
            // declared in the DTO; the content type is set by hand because ByteArrayContent
            // carries none.
            var content = new ByteArrayContent(Encoding.UTF8.GetBytes(JsonSerializer.Serialize(value)));
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            return content;
        }
    }
}
