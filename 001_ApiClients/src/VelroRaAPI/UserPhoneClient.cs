/*
 * Asks the gateway to synchronise phone numbers, either for every user of a company or for one
 * employee, with a PUT that has no body to a PhoneNumbers route.
 */
using ApiClients.VelroRaAPI.Interfaces;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace ApiClients.VelroRaAPI
{
    public class UserPhoneClient : IUserPhoneClient
    {
        private readonly HttpClient client;
        private readonly string baseUrl;

        public UserPhoneClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            baseUrl = configuration["jalvanoGatewayUrl"] + "/integrations/velrora";
        }

        public async Task<ResponseDTO> SyncPhones(int wlOperatorId, int companyId)
        {
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Put,
                $"{baseUrl}/v1/users/{wlOperatorId}/{companyId}/PhoneNumbers");

            // No status check is made, so a 401 or 403 reply is parsed as a ResponseDTO body like
            // any other.
            HttpResponseMessage response = await client.SendAsync(request);

            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }

        /// <summary>
        /// This overload inserts employeeId before PhoneNumbers to narrow the sync to one user.
        /// </summary>
        public async Task<ResponseDTO> SyncPhones(int wlOperatorId, int companyId, int employeeId)
        {
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Put,
                $"{baseUrl}/v1/users/{wlOperatorId}/{companyId}/{employeeId}/PhoneNumbers");

            HttpResponseMessage response = await client.SendAsync(request);

            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }
    }
}
