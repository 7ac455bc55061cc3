/*
 * Wraps one HttpClient whose default Authorization header carries the basic credentials. Every
 * call joins a relative path onto baseUrl, which the constructor computes once from the static
 * ServiceUrl, so ServiceUrl must be set before a repository is built; later changes don't reach
 * existing instances. Reads go through the private generic Get, which throws on a non-success
 * status and deserializes the JSON body with Newtonsoft.Json. Saves POST the DTO as JSON, and the
 * delete puts the template's ID in the path. Dispose releases the client and, with it, the handler
 * the client was built on.
 */
namespace CommunicatorAPIService
{
    using System;
    using System.Collections.Generic;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Text;
    using System.Threading.Tasks;

    using Communicator.Services.DTO;
    using Communicator.Services.DTO.RunProgramDTOs;

    using Newtonsoft.Json;

    /// <summary>
    /// Talks to the communicator service's data API over HTTP with the user's name and password
    /// (basic authentication). A failed call throws HttpRequestException.
    /// </summary>
    public class CommunicatorRepository : ICommunicatorRepository
    {
        /// <summary>
        /// Root address of the communicator service (the "CommunicatorUrl" setting); the program
        /// sets it at start-up.
        /// </summary>
        public static string ServiceUrl { get; set; }

        /// <summary>
        /// Owned by this instance; its Authorization header goes out with every request.
        /// </summary>
        private readonly HttpClient client;

        /// <summary>
        /// Fixed at construction and always ends in "v1/", so the relative paths can be appended
        /// directly.
        /// </summary>
        private readonly string baseUrl;

        /// <summary>
        /// Builds a fresh HttpClientHandler; the three-argument constructor lets a caller supply a
        /// different handler instead.
        /// </summary>
        public CommunicatorRepository(string username, string password)
            : this(username, password, new HttpClientHandler())
        {
        }

        public CommunicatorRepository(string username, string password, HttpMessageHandler handler)
        {
            client = new HttpClient(handler);
            // Example: user "a" with password "b" encodes "a:b" as "YTpi".
            var credentials = Convert.ToBase64String(Encoding.UTF8.GetBytes(username + ":" + password));
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", credentials);
            baseUrl = (ServiceUrl ?? string.Empty).TrimEnd('/') + "/api/CommunicatorDataService/v1/";
        }

        public Task<Employee> GetEmployee() => Get<Employee>("Employees/Current");

        public Task<List<Employee>> GetEmployeesAsync(int company) => Get<List<Employee>>($"Employees?company={company}");

        public Task<List<CompanyLocation>> GetCompanyLocations(int company) => Get<List<CompanyLocation>>($"CompanyLocations?company={company}");

        /// <summary>
        /// The int ids go into the query string as they are; integers need no escaping.
        /// </summary>
        public Task<List<MessageTemplate>> GetMessageTemplates(int company, int employee) => Get<List<MessageTemplate>>($"MessageTemplates?company={company}&employee={employee}");

        public async Task SaveDTO(MessageTemplate template)
        {
            var body = new StringContent(JsonConvert.SerializeObject(template), Encoding.UTF8, "application/json");
            // Always POSTs, for new and existing templates alike. A non-success status throws
            // HttpRequestException, and the response body is never read.
            var response = await client.PostAsync(baseUrl + "MessageTemplates", body);
            response.EnsureSuccessStatusCode();
        }

        public async Task RemoveDTO(MessageTemplate template)
        {
            // Only the template's ID is used; the rest of the object is not sent.
            var response = await client.DeleteAsync(baseUrl + $"MessageTemplates/{template.ID}");
            response.EnsureSuccessStatusCode();
        }

        public Task<List<RunProgramDTO>> GetRunPrograms(int company, int employee) => Get<List<RunProgramDTO>>($"RunPrograms?company={company}&employee={employee}");

        public async Task SaveDTO(RunProgramDTO runProgram)
        {
            var body = new StringContent(JsonConvert.SerializeObject(runProgram), Encoding.UTF8, "application/json");
            var response = await client.PostAsync(baseUrl + "RunPrograms", body);
            response.EnsureSuccessStatusCode();
        }

        /// <summary>
        /// Disposing the client also disposes the handler passed to its constructor.
        /// </summary>
        public void Dispose() => client.Dispose();

        /// <summary>
        /// Shared by every read. It builds the full address, throws HttpRequestException on a
        /// non-success status, then deserializes the body text as T; a body of "null" yields null.
        /// </summary>
        private async Task<T> Get<T>(string path)
        {
            var response = await client.GetAsync(baseUrl + path);
            response.EnsureSuccessStatusCode();
            return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());
        }
    }
}
