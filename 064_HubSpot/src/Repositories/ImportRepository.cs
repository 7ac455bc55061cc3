/*
 * Starts a contact import for one company by sending a PUT to the gateway's v1/Imports path. The
 * response is read through GetResponse.
 */
using CommonDTO;
using HubSpot.Extensions;
using HubSpot.Interfaces.Repositories;
using Microsoft.Extensions.Configuration;
using System.Net.Http;
using System.Threading.Tasks;

namespace HubSpot.Repositories
{
    public class ImportRepository : IImportRepository
    {
        private readonly HttpClient client;
        private readonly string apiUrl;

        public ImportRepository(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            this.apiUrl = configuration["ipofficeGatewayUrl"] + "/HubSpot";
        }

        public async Task<ResponseDTO> ImportContacts(int companyId)
        {
            // The request is a PUT with no body, so the company id in the path is all it carries.
            // SendAsync is used because it sends the request message as built.
            var request = new HttpRequestMessage(HttpMethod.Put, string.Format("{0}/v1/Imports/{1}", apiUrl, companyId));
            var response = await client.SendAsync(request);

            return await response.Content.GetResponse();
        }
    }
}
