using CommonDTO;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using TaskService.Contracts.DTOs;
using TaskSystem.Interfaces.Repositories;

namespace TaskSystem.Repositories
{
    /// <summary>
    /// Thin HTTP wrapper over the gateway's task endpoints. Every call returns the deserialized
    /// body whatever the status code, so a non-JSON error body surfaces as an exception from
    /// ReadFromJsonAsync rather than as a failed ResponseDTO.
    /// </summary>
    public class TaskLineRepository : ITaskLineRepository
    {
        private readonly HttpClient client;
        private readonly string apiUrl;
        
        public TaskLineRepository(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            // All repositories build the same base from the gateway setting; if the key is absent
            // the URL starts with "/Tasks" and requests fail as relative URIs unless the client
            // has a BaseAddress.
            this.apiUrl = $"{configuration["ipofficeGatewayUrl"]}/Tasks";
        }

        /// <summary>
        /// This method will get a list of tasks.
        /// </summary>
        /// <param name="wlOperatorId">Logon id</param>
        /// <param name="employeeIds">The ids of employees to filter by</param>
        /// <param name="statusIds">The ids of task statuses to filter by</param>
        /// <param name="priorityIds">The ids of task priorities to filter by</param>
        /// <param name="groupIds">The ids of task groups to filter by</param>
        /// <param name="companyId">Company id to filter tasks by</param> 
        /// <param name="taskToday">Whether the task is to be done today</param> 
        /// <returns>A list of TaskLineSimpleDTOs</returns>
        public async Task<ResponseDTO<List<TaskLineSimpleDTO>>> GetTasks(int wlOperatorId, List<int> employeeIds, List<int> statusIds, List<int> priorityIds, List<int> groupIds, int? companyId, bool taskToday)
        {
            // The base query already holds "?taskToday=", which is why every later filter is
            // appended with "&". The bool formats as "True" or "False".
            var url = String.Format("{0}/v1/Tasks/{1}?taskToday={2}", this.apiUrl, wlOperatorId, taskToday);

            // Empty lists add nothing, so the server receives no filter rather than an empty one.
            // A null list throws here; callers must pass empty lists.
            if (employeeIds.Any())
            {
                url = ApplyListParameters(url, "employeeIds", employeeIds);
            }
            if (statusIds.Any())
            {
                url = ApplyListParameters(url, "statusIds", statusIds);
            }
            if (priorityIds.Any())
            {
                url = ApplyListParameters(url, "priorityIds", priorityIds);
            }
            if (groupIds.Any())
            {
                url = ApplyListParameters(url, "groupIds", groupIds);
            }
            // Only this overload carries the optional company filter; GetCompanyTasks puts the
            // company in the path instead.
            if (companyId != null)
            {
                url += $"&companyId={companyId.Value}";
            }

            var response = await this.client.GetAsync(url);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<TaskLineSimpleDTO>>>();
        }

        public async Task<ResponseDTO<List<TaskLineSimpleDTO>>> GetCompanyTasks(int wlOperatorId, int companyId, List<int> employeeIds, List<int> statusIds, List<int> priorityIds, List<int> groupIds, bool taskToday, int take)
        {
            // Example: operator 5, company 12, take 50 gives
            // ".../v1/CompanyTasks/5/12?taskToday=False&take=50".
            var url = String.Format("{0}/v1/CompanyTasks/{1}/{2}?taskToday={3}&take={4}", this.apiUrl, wlOperatorId, companyId, taskToday, take);

            if (employeeIds.Any())
            {
                url = ApplyListParameters(url, "employeeIds", employeeIds);
            }
            if (statusIds.Any())
            {
                url = ApplyListParameters(url, "statusIds", statusIds);
            }
            if (priorityIds.Any())
            {
                url = ApplyListParameters(url, "priorityIds", priorityIds);
            }
            if (groupIds.Any())
            {
                url = ApplyListParameters(url, "groupIds", groupIds);
            }

            var response = await this.client.GetAsync(url);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<TaskLineSimpleDTO>>>();
        }

        /// <summary>
        /// Repeats the name once per id so the server binds a list, e.g. ids 3 and 7 for
        /// "statusIds" append "&amp;statusIds=3&amp;statusIds=7". Duplicate ids are sent twice and
        /// order is kept. Requires the uri to already contain a "?".
        /// </summary>
        private string ApplyListParameters(string uri, string parameterName, List<int> ids)
        {
            // Ids are integers, so no escaping is needed; strings passed here would need it.
            ids.ForEach(id => uri += String.Format("&{0}={1}", parameterName, id));
            return uri;
        }
        
        /// <summary>
        /// This method will get a list of tasks.
        /// </summary>
        /// <param name="wlOperatorId">Logon id</param>
        /// <param name="search">The search string to filter by</param>
        /// <returns>A list of TaskLineSimpleDTOs</returns>
        public async Task<ResponseDTO<List<TaskLineSimpleDTO>>> GetTasks(int wlOperatorId, string search)
        {
            // A null search is sent as an empty value, and the text is escaped so spaces, "&" or
            // "#" stay inside the parameter.
            var response = await this.client.GetAsync($"{apiUrl}/v1/Tasks/{wlOperatorId}/SuperSearch?search={Uri.EscapeDataString(search ?? "")}");
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<TaskLineSimpleDTO>>>();
        }

        /// <summary>
        /// This method will get a task.
        /// </summary>
        /// <param name="wlOperatorId">Logon id</param>
        /// <param name="taskId">The id of the task to get</param>
        /// <param name="showHTML">Whether the html comment text should be shown</param>
        /// <returns>A TaskLineDTO</returns>
        public async Task<ResponseDTO<TaskLineDTO>> GetTask(int wlOperatorId, int taskId, bool showHTML)
        {
            // The same path with a task id selects one task; showHtml is passed as "True" or
            // "False".
            var response = await this.client.GetAsync($"{apiUrl}/v1/Tasks/{wlOperatorId}/{taskId}?showHtml={showHTML}");
            return await response.Content.ReadFromJsonAsync<ResponseDTO<TaskLineDTO>>();
        }

        /// <summary>
        /// This method is used to create a new task
        /// </summary>
        /// <param name="wlOperatorId">Logon id</param>
        /// <param name="request">The details of the task to be created</param>
        /// <returns>The response of the request</returns>
        public async Task<ResponseDTO<TaskUpdateResponseDTO>> CreateTask(int wlOperatorId, TaskUpdateRequestDTO request)
        {
            // The body is serialized with default System.Text.Json options, so property names keep
            // their C# casing. Create and update share this body and path, differing only in POST
            // versus PUT.
            string myContent = JsonSerializer.Serialize(request);
            byte[] buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
            ByteArrayContent byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            var response = await this.client.PostAsync($"{apiUrl}/v1/Tasks/{wlOperatorId}", byteContent);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<TaskUpdateResponseDTO>>();    
        }

        /// <summary>
        /// This method is used to update a task
        /// </summary>
        /// <param name="wlOperatorId">Logon id</param>
        /// <param name="request">The details of the task to be updated</param>
        /// <returns>The response of the request</returns>
        public async Task<ResponseDTO<TaskUpdateResponseDTO>> UpdateTask(int wlOperatorId, TaskUpdateRequestDTO request)
        {
            string myContent = JsonSerializer.Serialize(request);
            byte[] buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
            ByteArrayContent byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            
            var response = await this.client.PutAsync($"{apiUrl}/v1/Tasks/{wlOperatorId}", byteContent);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<TaskUpdateResponseDTO>>();
        }

        /// <summary>
        /// This method is used to update a group of tasks
        /// </summary>
        /// <param name="wlOperatorId">Logon id</param>
        /// <param name="request">The details of the tasks to be updated</param>
        /// <returns>The response of the request</returns>
        public async Task<ResponseDTO> GroupUpdate(int wlOperatorId, TaskGroupUpdateRequestDTO request)
        {
            string myContent = JsonSerializer.Serialize(request);
            byte[] buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
            ByteArrayContent byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            // GroupUpdate sits under the operator path like single updates; the response carries
            // no payload type.
            var response = await this.client.PutAsync($"{apiUrl}/v1/Tasks/{wlOperatorId}/GroupUpdate", byteContent);
            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }

        /// <summary>
        /// Clear the reminder of a task
        /// </summary>
        /// <param name="wlOperatorId">Logged on user id</param>
        /// <param name="taskId">Id of the task to clear the reminder for</param>
        /// <returns>The response of the request</returns>
        public async Task<ResponseDTO> DeleteReminder(int wlOperatorId, int taskId)
        {
            // Built as a request message because the call needs DELETE with no body.
            var request = new HttpRequestMessage(HttpMethod.Delete, $"{apiUrl}/v1/Tasks/{wlOperatorId}/{taskId}/ClearReminder");
            var response = await this.client.SendAsync(request);
            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }

        /// <summary>
        /// Sets a task to viewed
        /// </summary>
        /// <param name="wlOperatorId">Logged on user id</param>
        /// <param name="taskId">Id of the task to set as viewed for</param> 
        /// <returns>The response of the request</returns>
        public async Task<ResponseDTO> SetTaskViewed(int wlOperatorId, int taskId)
        {
            // HttpMethod has no Patch member on .NET Framework 4.8, so the verb is created by
            // name.
            var request = new HttpRequestMessage(new HttpMethod("Patch"), $"{apiUrl}/v1/Tasks/{wlOperatorId}/{taskId}/SetTaskViewed");
            var response = await this.client.SendAsync(request);
            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }

        /// <summary>
        /// Add a TFS id to the task record
        /// </summary>  
        /// <param name="wlOperatorId">Logged on user id</param>              
        /// <param name="taskId">Internal task id to set</param>
        /// <param name="tfsId">Tfs id to set</param> 
        public async Task<ResponseDTO> AddTFSId(int wlOperatorId, int taskId, int tfsId)
        {
            // The issue-tracker id travels as a query value while the task id is in the path.
            var request = new HttpRequestMessage(new HttpMethod("Patch"), $"{this.apiUrl}/v1/Tasks/{wlOperatorId}/{taskId}/SyncTFS?tfsId={tfsId}");
            var response = await this.client.SendAsync(request);
            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }

        /// <summary>
        /// Check if a task has already been fetched before
        /// </summary>
        /// <param name="wlOperatorId">Logged on user id</param>
        /// <param name="taskId">Internal task id to check</param> 
        /// <returns>The response of the request</returns>
        public async Task<ResponseDTO> CheckTaskExists(int wlOperatorId, int taskId)
        {
            // Despite the name, the answer is read from the ResponseDTO body, not from the status
            // code.
            var request = new HttpRequestMessage(HttpMethod.Get, $"{apiUrl}/v1/Tasks/{wlOperatorId}/{taskId}/CheckExists");
            var response = await this.client.SendAsync(request);
            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }
    }
}
