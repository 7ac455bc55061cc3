/*
 * Wraps the SIP extension service in typed calls. Each method builds a URL from the configured
 * gateway base and the fixed service path, sends the request through the injected HttpClient, and
 * passes the response to HelperMethods to check and deserialize. Create and update send the whole
 * DTO as a UTF-8 JSON body built by ToJson. Delete and the two history calls carry their keys in
 * the path. The history call also puts the page number and an optional column filter in the query
 * string, and gets back the page's rows together with an int.
 */
using ApiClients;
using Microsoft.Extensions.Configuration;
using SIPExtensionSystem.Contracts.DTOs;
using SIPExtensionSystem.Interfaces.Clients;
using SIPExtensionSystem.Models;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace SIPExtensionSystem.Clients
{
    /// <summary>
    /// Typed client for the SIP extension write and history endpoints under the
    /// "ipofficeGatewayUrl" setting, the same service path the shared read client uses. Responses
    /// go through HelperMethods, so a failed status or a response with errors throws.
    /// </summary>
    public class SIPExtensionSystemClient : ISIPExtensionSystemClient
    {
        readonly HttpClient client;
        readonly string baseUrl;
        readonly string servicePath;

        public SIPExtensionSystemClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            // The base URL is read once here, so a later configuration change only reaches clients
            // created afterwards.
            baseUrl = configuration["ipofficeGatewayUrl"];
            servicePath = "SIPExtension/v1/SIPExtensions";
        }

        public async Task<SIPExtensionDTO> CreateSIPExtension(SIPExtensionDTO sipExtension)
        {
            HttpResponseMessage result = await client.PostAsync($"{baseUrl}/{servicePath}", ToJson(sipExtension));
            return await HelperMethods.ProcessResponse<SIPExtensionDTO>(result);
        }

        public async Task<SIPExtensionDTO> UpdateSIPExtension(SIPExtensionDTO sipExtension)
        {
            HttpResponseMessage result = await client.PutAsync($"{baseUrl}/{servicePath}", ToJson(sipExtension));
            return await HelperMethods.ProcessResponse<SIPExtensionDTO>(result);
        }

        public async Task DeleteSIPExtension(int companyId, int extensionId)
        {
            HttpResponseMessage result = await client.DeleteAsync($"{baseUrl}/{servicePath}/{companyId}/{extensionId}");
            await HelperMethods.ProcessResponse(result);
        }

        public async Task<List<string>> GetSIPExtensionHistoryColumnNames(int companyId, int tableRowId)
        {
            HttpResponseMessage result = await client.GetAsync($"{baseUrl}/{servicePath}/{companyId}/{tableRowId}/History/ColumnNames");
            return await HelperMethods.ProcessResponse<List<string>>(result);
        }

        public async Task<(List<SIPExtensionHistoryDTO>, int)> GetSIPExtensionHistory(int companyId, int tableRowId, int currentPage, string columnName = null)
        {
            // Example: company 5, row 12, page 2 and column "Name" give
            // {baseUrl}/SIPExtension/v1/SIPExtensions/5/12/History?pageNumber=2&columnName=Name.
            string url = $"{baseUrl}/{servicePath}/{companyId}/{tableRowId}/History?pageNumber={currentPage}";
            if (columnName != null)
            {
                // Escaping keeps a column name with spaces or ampersands from splitting the query
                // string. A null name sends no filter at all.
                url += "&columnName=" + Uri.EscapeDataString(columnName);
            }
            HttpResponseMessage result = await client.GetAsync(url);
            // The paged helper supplies both parts of the returned tuple: the deserialized list
            // and the int beside it.
            return await HelperMethods.ProcessPagedResponse<List<SIPExtensionHistoryDTO>>(result);
        }

        private static ByteArrayContent ToJson(SIPExtensionDTO value)
        {
            // System.Text.Json with default options writes property names exactly as the DTO
            // declares them, without camel-casing.
            var content = new ByteArrayContent(Encoding.UTF8.GetBytes(JsonSerializer.Serialize(value)));
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            return content;
        }
    }
}
