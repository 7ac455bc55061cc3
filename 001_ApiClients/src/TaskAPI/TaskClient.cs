/*
 * Calls the ERP task API to read task groups, departments and tasks by company or id, and to post
 * task updates, new tasks and comments. The base URL comes from the "ErpURL" setting, and each
 * path is appended with a leading slash. Reads return null on any non-success status, while the
 * three writes throw HttpRequestException with the reason phrase and numeric status code. Request
 * bodies are serialized with Newtonsoft.Json but responses are read with System.Net.Http.Json, so
 * serializer attributes on the DTOs apply differently in each direction.
 */
using ApiClients;
using ErpService.Contracts.DTO;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text;
using System.Threading.Tasks;

namespace ApiClients.TaskAPI
{
    public class TaskClient : ITaskClient
    {
        private readonly HttpClient httpClient;
        private readonly string erpUrl;
        public TaskClient(HttpClient httpClient, IConfiguration configuration)
        {
            this.httpClient = httpClient;
            erpUrl = configuration["ErpURL"];
        }
        public async Task<List<TaskGroupDTO>> GetTaskGroups()
        {
            var response = await httpClient.GetAsync(erpUrl + "/api/Task/TaskGroup");

            // Stays null unless the status is a success, so callers must treat null as a failure,
            // separate from an empty list.
            List<TaskGroupDTO> result = null;
            if (response.IsSuccessStatusCode)
            {
                result = await response.Content.ReadFromJsonAsync<List<TaskGroupDTO>>();
            }
            return result;
        }

        public async Task<List<DepartmentDTO>> GetDepartments()
        {
            var response = await httpClient.GetAsync(erpUrl + "/api/Task/Departments");
            if (response.IsSuccessStatusCode)
            {
                return await response.Content.ReadFromJsonAsync<List<DepartmentDTO>>();
            }
            return null;
        }

        public async Task<List<TaskDTO>> GetTasksByCompany(int company)
        {
            // The company id goes directly into the path with no query string.
            var response = await httpClient.GetAsync($"{erpUrl}/api/Task/{company}");
            if (response.IsSuccessStatusCode)
            {
                return await response.Content.ReadFromJsonAsync<List<TaskDTO>>();
            }
            return null;
        }

        public async Task<List<TaskDTO>> GetOpenTasksByCompany(int company)
        {
            var response = await httpClient.GetAsync($"{erpUrl}/api/Task/OpenTasks/{company}");
            if (response.IsSuccessStatusCode)
            {
                return await response.Content.ReadFromJsonAsync<List<TaskDTO>>();
            }
            return null;
        }

        public async Task<TaskDTO> GetTaskById(int taskId)
        {
            // The path has the same form as GetTasksByCompany's. Here the body is read as an
            // ErpResponseDTO envelope and only its Value is returned.
            var response = await httpClient.GetAsync($"{erpUrl}/api/Task/{taskId}");

            if (response.IsSuccessStatusCode)
            {
                var t = await response.Content.ReadFromJsonAsync<ErpResponseDTO<TaskDTO>>();
                return t.Value;
            }
            return null;
        }

        public async Task<bool> UpdateTask(TaskDTO task)
        {
            // The DTO is serialized with Newtonsoft.Json and sent as UTF-8 JSON.
            StringContent stringContent = new StringContent(JsonConvert.SerializeObject(task), Encoding.UTF8, "application/json");
            HttpResponseMessage response = await httpClient.PostAsync(erpUrl + "/api/Task/UpdateTask", stringContent);

            if (response.IsSuccessStatusCode)
            {
                // The body is not read; a success status alone means true, so this method never
                // returns false.
                return true;
            }
            // The message gives both reason and code, e.g. "Not Found - StatusCode = 404"; NewTask
            // and AddTaskComment use " - StatusCode - " instead.
            throw new HttpRequestException($"{response.ReasonPhrase} - StatusCode = {(int)response.StatusCode}");
        }

        public async Task<bool> NewTask(TaskDTO task)
        {
            var content = new StringContent(JsonConvert.SerializeObject(task), Encoding.UTF8, "application/json");
            var res = await httpClient.PostAsync(erpUrl + "/api/Task/NewTask", content);

            if (res.IsSuccessStatusCode)
            {
                return true;
            }
            throw new HttpRequestException($"{res.ReasonPhrase} - StatusCode - {(int)res.StatusCode}");
        }

        public async Task<int> AddTaskComment(TaskItemDTO taskItem)
        {
            var content = new StringContent(JsonConvert.SerializeObject(taskItem), Encoding.UTF8, "application/json");
            // Posts the comment to the task service's comment endpoint and reads the new ID from
            // the returned comment envelope.
            var response = await httpClient.PostAsync($"{erpUrl}/api/Task/AddTaskComment", content);

            if (response.IsSuccessStatusCode)
            {
                var t = await response.Content.ReadFromJsonAsync<ErpResponseDTO<TaskItemDTO>>();
                // Only the Id of the comment inside the envelope is returned; the rest of the
                // saved comment is discarded.
                return t.Value.Id;
            }
            throw new HttpRequestException($"{response.ReasonPhrase} - StatusCode - {(int)response.StatusCode}");
        }
    }
}
