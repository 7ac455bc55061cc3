/*
 * Builds each endpoint URL from the configured base address, the shared version path and the
 * arguments. It then sends one HTTP request on the injected client and converts the reply into a
 * typed RestResponse with GetResponse. Reads use GET, cancelling uses DELETE, and saving posts the
 * schedule as content built by GetContent. Nothing is cached, and each call is independent.
 */
using Communicator.Light.Client.Bases.Rest;
using Communicator.Light.Client.Helpers;
using Communicator.Light.Client.Interfaces.Clients;
using Communicator.Light.Client.Responses;
using Communicator.Services.DTO;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace Communicator.Light.Client.Clients
{
    /// <summary>
    /// REST client for the communicator service; every call returns the server envelope from
    /// GetResponse.
    /// </summary>
    public class CommunicatorClient : BaseClient, ICommunicatorClient
    {
        private readonly HttpClient client;
        private readonly string baseUrl;
        /// <summary>
        /// Version prefix shared by every endpoint path below.
        /// </summary>
        private readonly string communicatorApi = "api/Communicator/v1";

        public CommunicatorClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            // The base address is read once, so a configuration change after construction does not
            // reach this client.
            baseUrl = configuration["CommunicatorUrl"];
        }

        public async Task<RestResponse<List<SIPExtension>>> GetSipExtensions(int company)
        {
            // Example: a base address B and company 5 give
            // B/api/Communicator/v1/SipExtensions?company=5.
            var apiUrl = $"{baseUrl}/{communicatorApi}/SipExtensions?company={company}";

            var response = await client.GetAsync(apiUrl);
            return await response.GetResponse<List<SIPExtension>>();
        }

        public async Task<RestResponse<List<EmployeeStateSchedule>>> CurrentStateScheduleForCompany(int company, int employeeId)
        {
            var apiUrl = $"{baseUrl}/{communicatorApi}/EmployeeStateSchedules/Current?company={company}&employeeId={employeeId}";

            var response = await client.GetAsync(apiUrl);
            return await response.GetResponse<List<EmployeeStateSchedule>>();
        }

        public async Task<RestResponse<EmployeeStateSchedule>> GetCurrentStateScheduleForExtension(int company, string extension, int employeeId)
        {
            // The extension is inserted into the path as given, without escaping, so it must be a
            // valid path segment.
            var apiUrl = $"{baseUrl}/{communicatorApi}/EmployeeStateSchedules/Current/Extensions/{extension}?company={company}&employeeId={employeeId}";

            var response = await client.GetAsync(apiUrl);
            return await response.GetResponse<EmployeeStateSchedule>();
        }

        public async Task<RestResponse<bool>> CancelScheduledAction(int company, int employeeId, string extension)
        {
            // This is the same URL as GetCurrentStateScheduleForExtension, and only the HTTP
            // method differs. Note that the parameters come in a different order from that method.
            var apiUrl = $"{baseUrl}/{communicatorApi}/EmployeeStateSchedules/Current/Extensions/{extension}?company={company}&employeeId={employeeId}";

            var response = await client.DeleteAsync(apiUrl);
            return await response.GetResponse<bool>();
        }

        public async Task<RestResponse<int>> SaveEmployeeStateSchedule2(EmployeeStateSchedule schedule)
        {
            var apiUrl = $"{baseUrl}/{communicatorApi}/EmployeeStateSchedules";

            // The POST body comes from the base class's GetContent, and the int in the reply is
            // read through GetResponse like the other calls.
            var response = await client.PostAsync(apiUrl, GetContent(schedule));
            return await response.GetResponse<int>();
        }
    }
}
