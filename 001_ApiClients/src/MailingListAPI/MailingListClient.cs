/*
 * Calls the ERP mailing-list API at the configured ErpURL plus /api/MailingList, with one HTTP
 * request per method through the injected HttpClient. The two reads return null when the status is
 * not a success, and the deserialized body otherwise. Creating or updating a list returns the
 * integer read from the body. The removal and recipient calls report only whether the status was a
 * success. Request bodies are serialized with System.Text.Json default options, so property names
 * keep their C# casing.
 */
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using ErpService.Contracts.DTO;

namespace ApiClients.MailingListAPI
{
    public class MailingListClient : IMailingListClient
    {
        private readonly HttpClient httpClient;
        private readonly string erpUrl;

        public MailingListClient(HttpClient httpClient, IConfiguration configuration)
        {
            this.httpClient = httpClient;
            erpUrl = configuration["ErpURL"];
        }

        public async Task<BulkEmailListDTO> GetMailingList(int mailingListID)
        {
            // The id goes in the query string: id 7 gives
            // {ErpURL}/api/MailingList/GetMailingList?mailingListID=7.
            string requestUri = $"GetMailingList?mailingListID={mailingListID}";
            HttpResponseMessage response = await httpClient.GetAsync($"{erpUrl}/api/MailingList/{requestUri}");

            if (!response.IsSuccessStatusCode)
            {
                // For this reference type default is null, and the status code is not passed back
                // to the caller.
                return default;
            }

            return await response.Content.ReadFromJsonAsync<BulkEmailListDTO>();
        }

        public async Task<List<BulkEmailListDTO>> GetMailingLists()
        {
            string requestUri = $"GetMailingLists";
            HttpResponseMessage response = await httpClient.GetAsync($"{erpUrl}/api/MailingList/{requestUri}");

            if (!response.IsSuccessStatusCode)
            {
                return default;
            }

            return await response.Content.ReadFromJsonAsync<List<BulkEmailListDTO>>();
        }

        public async Task<int> CreateOrUpdateList(BulkEmailListDTO mailingList)
        {
            string requestUri = $"CreateOrUpdateList";
            HttpRequestMessage reqeust = new HttpRequestMessage(HttpMethod.Post, $"{erpUrl}/api/MailingList/{requestUri}");
            reqeust.Content = new StringContent(JsonSerializer.Serialize(mailingList), Encoding.UTF8, "application/json");

            HttpResponseMessage response = await httpClient.SendAsync(reqeust);
            // The status code is not checked here; the body is read as a single JSON integer
            // whatever the reply.
            return await response.Content.ReadFromJsonAsync<int>();
        }

        public async Task<bool> RemoveList(int mailingListID)
        {
            string requestUri = $"RemoveList?mailingListID={mailingListID}";
            HttpResponseMessage response = await httpClient.DeleteAsync($"{erpUrl}/api/MailingList/{requestUri}");
            // Only the success flag is returned; the response body is ignored.
            return response.IsSuccessStatusCode;
        }

        public async Task<bool> CreateOrUpdateRecipients(int mailingListID, List<RecipientListDTO> recipients)
        {
            string requestUri = $"CreateOrUpdateRecipients?mailingListID={mailingListID}";
            HttpRequestMessage reqeust = new HttpRequestMessage(HttpMethod.Post, $"{erpUrl}/api/MailingList/{requestUri}");
            reqeust.Content = new StringContent(JsonSerializer.Serialize(recipients), Encoding.UTF8, "application/json");

            HttpResponseMessage response = await httpClient.SendAsync(reqeust);
            return response.IsSuccessStatusCode;
        }

        public async Task<bool> RemoveRecipients(int mailingListID, List<RecipientListDTO> recipients)
        {
            string requestUri = $"RemoveRecipients?mailingListID={mailingListID}";
            // Built as an HttpRequestMessage because DeleteAsync takes no content, and this DELETE
            // must carry the recipient list as a JSON body.
            HttpRequestMessage reqeust = new HttpRequestMessage(HttpMethod.Delete, $"{erpUrl}/api/MailingList/{requestUri}");
            reqeust.Content = new StringContent(JsonSerializer.Serialize(recipients), Encoding.UTF8, "application/json");

            HttpResponseMessage response = await httpClient.SendAsync(reqeust);
            return response.IsSuccessStatusCode;
        }
    }
}
