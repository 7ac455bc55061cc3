/*
 * Fetches the full list of functions from the identity service's Functions endpoint, using the
 * IdentityURL configuration entry as the base address.
 */
using IdentityService.DTO;
using IdentityWPF.Repositories.Interfaces;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace IdentityWPF.Repositories
{
    public class FunctionRepository : IFunctionRepository
    {
        private readonly HttpClient client;
        private readonly string apiUrl;

        public FunctionRepository(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            this.apiUrl = configuration["IdentityURL"];
        }

        public async Task<List<Function>> GetFunctions()
        {
            // The status code is not checked; the body is parsed as a function list whatever
            // status the response carries.
            HttpResponseMessage response = await client.GetAsync(apiUrl + "/api/Functions");

            return await response.Content.ReadFromJsonAsync<List<Function>>();
        }
    }
}
