/*
 * Sends task operations to the TFS sync service: creating a work item from a task, looking up and
 * checking links between task ids and TFS ids, and syncing updates and comments. Each method
 * builds an address from the configured base URL, with task, operator or comment ids placed in the
 * path or query, and sends it on the shared HttpClient. Failure handling differs by method.
 * CreateTask, GetTFSIdByTaskId and SyncTFS throw HttpRequestException, the boolean checks and
 * syncs return false, and CheckTFSTask returns null.
 */
using ApiClients;
using Microsoft.Extensions.Configuration;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using TFSSync.Contracts.DTOs;

namespace ApiClients.TFSSyncAPI
{
    public class TFSTaskService : ITFSTaskService
    {
        private readonly HttpClient httpClient;
        private readonly string tfsUrl;

        public TFSTaskService(HttpClient httpClient, IConfiguration configuration)
        {
            this.httpClient = httpClient;
            // This is the same "TFSUrl" setting the project client uses, and paths are appended
            // with a leading slash.
            this.tfsUrl = configuration["TFSUrl"];
        }

        public async Task<int?> CreateTask(Task2TFSItemDTO taskDTO)
        {
            string requestUri = tfsUrl + "/api/Tasks";
            // The DTO is posted as a JSON body, and the response body is read as the new id.
            HttpResponseMessage response = await this.httpClient.PostAsJsonAsync(requestUri, taskDTO);

            if (!response.IsSuccessStatusCode)
            {
                throw new HttpRequestException(response.ReasonPhrase);
            }

            // The body is read as a non-nullable int, so the result is never null here; a JSON
            // null or non-numeric body makes deserialization throw.
            return await response.Content.ReadFromJsonAsync<int>();
        }

        //Nullabe int is used because we are getting tfs id from where id is not mandatory (It might be null)
        public async Task<int?> GetTFSIdByTaskId(int taskId, int wlOperatorId)
        {
            string requestUri = $"{tfsUrl}/api/Tasks/{taskId}?wlOperatorId={wlOperatorId}";

            HttpResponseMessage response = await this.httpClient.GetAsync(requestUri);
            if (!response.IsSuccessStatusCode)
            {
                throw new HttpRequestException(response.ReasonPhrase);
            }

            // Read as int?, so a JSON null body comes back as null instead of throwing.
            return await response.Content.ReadFromJsonAsync<int?>();
        }

        public async Task<bool> CheckTFSIdIfLinkedToIPO(int TFSId)
        {
            string requestUri = $"{tfsUrl}/api/Tasks/CheckLinkedIPO/{TFSId}";
            HttpResponseMessage response = await this.httpClient.GetAsync(requestUri);
            if (!response.IsSuccessStatusCode)
            {
                // A failed request returns false, the same value as a "not linked" answer.
                return false;
            }
            return await response.Content.ReadFromJsonAsync<bool>();
        }

        public async Task<bool> CheckTaskIdIfLinkedToTFSbyWL(int taskId, int wlOperatorId)
        {
            string requestUri = $"{tfsUrl}/api/Tasks/CheckLinkedTFS/{taskId}?wlOperatorId={wlOperatorId}";
            HttpResponseMessage response = await this.httpClient.GetAsync(requestUri);
            if (!response.IsSuccessStatusCode)
            {
                return false;
            }
            return await response.Content.ReadFromJsonAsync<bool>();
        }

        public async Task<bool> SyncIPO(WorkItemUpdateDTO update)
        {
            string requestUri = tfsUrl + "/api/Tasks/SyncIPO";
            HttpResponseMessage response = await this.httpClient.PostAsJsonAsync(requestUri, update);

            if (!response.IsSuccessStatusCode)
            {
                // The body's bool is returned only on success; any error status is reported as an
                // unsuccessful sync.
                return false;
            }

            return await response.Content.ReadFromJsonAsync<bool>();
        }

        public async Task<int?> SyncTFS(int taskID, int wloperatorid)
        {
            // taskID goes in the path and wlOperatorId in the query string, matching
            // GetTFSIdByTaskId.
            string requestUri = string.Format($"{tfsUrl}/api/Tasks/SyncTFS/{taskID}?wlOperatorId={wloperatorid}");
            HttpResponseMessage response = await this.httpClient.GetAsync(requestUri);
            if (!response.IsSuccessStatusCode)
            {
                throw new HttpRequestException(response.ReasonPhrase);
            }

            return await response.Content.ReadFromJsonAsync<int>();
        }

        public async Task<bool> SyncCommentToTfs(int taskId, int commentId)
        {
            //SyncComment
            string requesturi = string.Format($"{tfsUrl}/api/tasks/SyncComment/{taskId}?commentId={commentId}");
            HttpResponseMessage response = await httpClient.GetAsync(requesturi);
            if (!response.IsSuccessStatusCode)
            {
                return false;
            }
            // Success is judged from the status code alone; the response body is never read.
            return true;
        }

        public async Task<TFSWorkItem> CheckTFSTask(int taskId)
        {
            string requesturi = string.Format($"{tfsUrl}/api/tasks/CheckTask/{taskId}");
            HttpResponseMessage response = await httpClient.GetAsync(requesturi);
            if (!response.IsSuccessStatusCode)
            {
                // Null here means the request failed; on success the body is deserialized as a
                // TFSWorkItem.
                return null;
            }
            return await response.Content.ReadFromJsonAsync<TFSWorkItem>();
        }
    }
}
