/*
 * Reads function lists from the identity service, either all of them or those for one employee.
 * Neither method checks the status code, so the body of a failing response is still parsed as a
 * list.
 */
using IdentityService.DTO;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace ApiClients.IdentityAPI
{
    public class RoleClient : IRoleClient
    {
        readonly HttpClient httpClient;
        private readonly string IdentityURL;

        public RoleClient(HttpClient httpClient, IConfiguration configuration)
        {
            this.httpClient = httpClient;
            IdentityURL = configuration["IdentityURL"];
        }

        public async Task<List<Function>> GetFunctions()
        {
            string requestURI = IdentityURL + "/api/Functions";
            var response = await httpClient.GetAsync(requestURI);
            return await response.Content.ReadFromJsonAsync<List<Function>>();
        }

        public async Task<List<Function>> GetFunctionsByUser(int employeeID)
        {
            // The employee ID goes in the query string, for example ?employeeID=42.
            string requestURI = $"{IdentityURL}/api/Functions/FunctionsByUser?employeeID={employeeID}";
            var response = await httpClient.GetAsync(requestURI);
            return await response.Content.ReadFromJsonAsync<List<Function>>();
        }
    }
}
